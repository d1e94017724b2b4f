// Stand-in for the AVPro Video decoder (RenderHeads.Media.AVProVideo.MediaPlayer): it opens a local
// file, reads its duration from the MP4 mvhd box and advances the time by game time while playing.
// Nothing is decoded or drawn.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaInfo
    {
        float GetDurationMs();
    }

    public interface IMediaControl
    {
        float GetCurrentTimeMs();
        bool IsPlaying();
        bool IsSeeking();
        void Seek(float timeMs);
        void Play();
        void Pause();
        void SetLooping(bool looping);
    }

    public class MediaPlayer : MonoBehaviour, IMediaInfo, IMediaControl
    {
        public enum FileLocation { AbsolutePathOrURL }

        public string m_VideoPath;
        float durationMs, timeMs;
        bool playing, seeking, looping;

        /// <summary>
        /// Info and Control are this object itself here, so they are never null; the real player
        /// hands out the objects of its platform player.
        /// </summary>
        public IMediaInfo Info { get { return this; } }
        public IMediaControl Control { get { return this; } }

        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
        {
            m_VideoPath = path;
            timeMs = 0;
            durationMs = ReadDurationMs(path);
            playing = autoPlay;
            return true;
        }

        // A file that can't be read leaves the duration 0.
        static float ReadDurationMs(string path)
        {
            try
            {
                byte[] data = File.ReadAllBytes(path);
                int box = data.AsSpan().IndexOf(Encoding.ASCII.GetBytes("mvhd")) + 4;
                if (box < 4) return 0;
                bool wide = data[box] == 1;
                uint timescale = BinaryPrimitives.ReadUInt32BigEndian(data.AsSpan(box + (wide ? 20 : 12)));
                ulong duration = wide ? BinaryPrimitives.ReadUInt64BigEndian(data.AsSpan(box + 24)) : BinaryPrimitives.ReadUInt32BigEndian(data.AsSpan(box + 16));
                return duration * 1000f / timescale;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public void CloseVideo()
        {
            m_VideoPath = null;
            durationMs = timeMs = 0;
            playing = false;
        }

        public void Play() { playing = true; }
        public void Pause() { playing = false; }
        public float GetDurationMs() { return durationMs; }
        public float GetCurrentTimeMs() { return timeMs; }
        public bool IsPlaying() { return playing; }
        public bool IsSeeking() { return seeking; }
        public void SetLooping(bool loop) { looping = loop; }

        // A seek lasts until the next frame.
        public void Seek(float ms)
        {
            timeMs = Math.Clamp(ms, 0, durationMs);
            seeking = true;
        }

        void Update()
        {
            seeking = false;
            if (!playing) return;
            timeMs += Time.deltaTime * 1000;
            if (timeMs >= durationMs) timeMs = looping ? 0 : durationMs;
        }
    }
}
