// Stand-in for the Unity engine's video player (UnityEngine.Video): it decodes nothing. Prepare
// completes on the next frame; playing advances the frame number with the simulated clock at
// 25 frames a second, up to the last frame's index, frameCount - 1. The length is the clip's
// frameCount, or for a url one frame for every 10 bytes of the file (a 1000-byte file plays 100
// frames, 4 seconds).
using System.IO;

namespace UnityEngine.Video
{
    public enum VideoAudioOutputMode { None, AudioSource, Direct, APIOnly }

    public class VideoClip : Object
    {
        public ulong frameCount = 100;
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler prepareCompleted;

        public VideoClip clip;
        public string url = "";
        public ushort controlledAudioTrackCount;
        public VideoAudioOutputMode audioOutputMode;
        public Texture texture;
        public long frame;
        public ulong frameCount;
        public bool isPrepared;
        public bool isPlaying;
        bool bPreparing, bPlayWhenReady;
        float fPlayed, fPrev;

        public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }

        public void Prepare()
        {
            isPrepared = false;
            bPreparing = true;
        }

        public void Play()
        {
            if (!isPrepared) { bPlayWhenReady = true; if (!bPreparing) Prepare(); return; }
            isPlaying = true;
            fPrev = Time.time;
        }

        public void Pause() { isPlaying = false; }

        public void Stop()
        {
            isPlaying = isPrepared = bPreparing = bPlayWhenReady = false;
            frame = 0;
            fPlayed = 0;
            texture = null;
        }

        void Update()
        {
            if (bPreparing)
            {
                bPreparing = false;
                if (null != clip) frameCount = clip.frameCount;
                else if (File.Exists(url)) frameCount = (ulong)(new FileInfo(url).Length / 10);
                else { Debug.Log("VideoPlayer: cannot open " + url); return; }
                isPrepared = true;
                frame = 0;
                fPlayed = 0;
                texture = new Texture { name = null != clip ? clip.name : url };
                if (bPlayWhenReady) { bPlayWhenReady = false; Play(); }
                if (null != prepareCompleted) prepareCompleted(this);
            }
            if (isPlaying)
            {
                fPlayed += Time.time - fPrev;
                fPrev = Time.time;
                ulong iLast = frameCount > 0 ? frameCount - 1 : 0;
                frame = (long)System.Math.Min(iLast, (ulong)(fPlayed * 25));
                if ((ulong)frame == iLast) isPlaying = false;
            }
        }
    }
}
