// Stand-in for EazyTools.SoundManager: global volumes and sounds, UI sounds and music played on AudioSources it keeps.
using System.Collections.Generic;
using UnityEngine;

namespace EazyTools.SoundManager
{
    public static class SoundManager
    {
        enum Kind { Sound, UISound, Music }
        class Audio { public AudioSource source; public float volume; public Kind kind; }

        static List<Audio> audios = new List<Audio>();
        public static float globalMusicVolume = 1, globalSoundsVolume = 1, globalUISoundsVolume = 1;

        static float Global(Kind kind) { return kind == Kind.Music ? globalMusicVolume : kind == Kind.Sound ? globalSoundsVolume : globalUISoundsVolume; }

        static void Play(AudioClip clip, float volume, bool loop, Kind kind, bool persist = false)
        {
            foreach (Audio a in audios) if (a.source && !a.source.isPlaying) Object.Destroy(a.source.gameObject);
            audios.RemoveAll(a => !a.source || !a.source.isPlaying);
            GameObject go = new GameObject(kind.ToString());
            if (persist) Object.DontDestroyOnLoad(go);
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.loop = loop;
            source.volume = volume * Global(kind);
            source.Play();
            audios.Add(new Audio { source = source, volume = volume, kind = kind });
        }

        public static void PlaySound(AudioClip clip) { Play(clip, 1, false, Kind.Sound); }
        public static void PlayUISound(AudioClip clip) { Play(clip, 1, false, Kind.UISound); }
        /// <summary>
        /// The fade times are ignored here, so music starts at full volume at once, whereas
        /// EazyTools fades it in over fadeInSeconds.
        /// </summary>
        public static void PlayMusic(AudioClip clip, float volume, bool loop, bool persist, float fadeInSeconds = 1, float fadeOutSeconds = 1)
        {
            Play(clip, volume, loop, Kind.Music, persist);
        }

        public static void StopAllMusic()
        {
            foreach (Audio a in audios) if (a.kind == Kind.Music && a.source) a.source.Stop();
        }

        public static void StopMusicAudio(AudioClip clip)
        {
            foreach (Audio a in audios) if (a.kind == Kind.Music && a.source && a.source.clip == clip) a.source.Stop();
        }

        public static bool HasMusic(string name)
        {
            return audios.Exists(a => a.kind == Kind.Music && a.source && a.source.isPlaying && a.source.clip.name == name);
        }

        public static void UpdateMusicVolume() { Update(Kind.Music); }
        public static void UpdateSoundVolume() { Update(Kind.Sound); Update(Kind.UISound); }
        static void Update(Kind kind)
        {
            foreach (Audio a in audios) if (a.kind == kind && a.source) a.source.volume = a.volume * Global(kind);
        }
    }
}
