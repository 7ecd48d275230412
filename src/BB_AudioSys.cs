using UnityEngine;
using System;

/// <summary>
/// Audio System
/// </summary>
[AddComponentMenu("Contoso/Systems/BB_Audio")]
public class BB_AudioSys : MonoBehaviour
{
    public const int BB_MAXTARGETLIST = 10;

    private const int BB_VOICESTACKMAX = 5;

    public float _soundVolume = 0.6f;
    public float _soundTrackVolume = 1f;
    public float _soundVoiceVolume = 0.4f;

    public int BB_VOICE_MISSILEALERT = 1;
    public int BB_VOICE_ENEMYDEATH = 2;
    public int BB_VOICE_PLAYERDEATH = 3;
    public int BB_VOICE_PLAYERDAMAGE = 4;

    #region PUBLIC FIELDS

    /// <summary>
    /// Instance pointer
    /// </summary>
    public static BB_AudioSys instance;

    /// <summary>
    /// Audio system state flags
    /// </summary>
    public bool _soundTrackEnable;
    public bool _soundVoicesEnable;

    /// <summary>
    /// Audio source
    /// </summary>
    public AudioClip[] _soundTrack;
    public AudioClip[] _soundVoiceover;

    public AudioSource _soundTrackCurrent;

    #endregion

    #region PRIVATE FIELDS

    //array to clip stack
    private int[] _voiceStack;

    //delay var
    private float _voiceDelay;

    #endregion
        
    /// <summary>
    /// Constructor
    /// </summary>
    private void Awake ()
    {
        //assign instance
        instance = this;

        // Slot value 0 means empty, so voice numbers are 1-based and 0 can never be queued.
        _voiceStack = new int[BB_VOICESTACKMAX];

    }
    /// <summary>
    /// Soundtrack and voice process
    /// </summary>
    private void FixedUpdate ()
    {
        //a soundtrack is not looping
        // With the soundtrack disabled, only the voices below are processed.
        if (_soundTrackEnable && _soundTrackCurrent == null)
        {
            if(_soundTrack.Length>0)
            {
                //play a new one
                int index = UnityEngine.Random.Range(0, _soundTrack.Length);
                // Loop is false so the clip's object self-destructs and the null check above picks
                // the next track.
                _soundTrackCurrent = instance.Play(_soundTrack[index], Camera.main.transform,_soundTrackVolume, 1f, true, false);
            }
        }

        //voices
        if (_soundVoicesEnable)
        {
            VoiceUpdate();
        }
    }
    /// <summary>
    /// Play an audio file with referense to source
    /// </summary>
    /// <param name="clip">AudioClip</param>
    /// <param name="emitter">Source asset</param>
    /// <param name="volume">Volume </param>
    /// <param name="pitch">Pitch</param>
    /// <returns>Reference to a new AudioSource</returns>
    public AudioSource Play(AudioClip clip, Transform emitter, float volume = 1f, float pitch = 1f, bool play = true, bool loop = true)
    {
        //create new object
        GameObject audioObject = new GameObject("Audio: " + clip.name);

        //move to source
        audioObject.transform.position = emitter.position;

        //set as child
        audioObject.transform.parent = emitter;

        //add audio source
        AudioSource source = audioObject.AddComponent<AudioSource>();

        //set properties
        source.clip = clip;
        // Every source is scaled by the global _soundVolume, so a track at 1f plays at 0.6 with
        // the defaults.
        source.volume = volume * _soundVolume;
        source.pitch = pitch;

        if (play)
            source.Play();

        // Loop is set after Play; the non-looping case schedules destruction for exactly one clip
        // length, and pitch is not factored in.
        source.loop = loop;

        if (loop==false)
            UnityEngine.Object.Destroy(audioObject, clip.length);
            
        //return reference to new source
        return source;
    }
    /// <summary>
    /// Voiceover by Number
    /// </summary>
    /// <param name="pNum">Sound number in array</param>
    /// <param name="hiPriority">High priority, cancel all other</param>
    public void Voice(int pNum,bool hiPriority = false)
    {
        //enabled or not
        if (!_soundVoicesEnable) return;

        //highpriority set in 0element
        if (hiPriority)
        {
            // High priority overwrites slot 0 and drops whatever was queued there, without a
            // duplicate check.
            _voiceStack[0] = pNum;
            return;
        }

        //check if num is exist In stack
        for (int i = 0; i < BB_VOICESTACKMAX; i++)
        {
            // A number already queued is ignored, so repeated requests never fill the stack.
            if (_voiceStack[i] == pNum) return;
        }

        //find empty cell and set num
        for (int i = 0; i < BB_VOICESTACKMAX; i++)
        {
            // With all five slots full the request is silently dropped.
            if (_voiceStack[i] == 0)
            {
                _voiceStack[i] = pNum;
                return;
            }
        }
    }
    /// <summary>
    /// Nulled voice pool
    /// </summary>
    public void VoiceFlushStack()
    {
        for (int i = 0; i < BB_VOICESTACKMAX; i++)
        {
            _voiceStack[i] = 0;
        }
    }
    /// <summary>
    /// Voice process
    /// </summary>
    private void VoiceUpdate()
    {
        //check counter
        if (_voiceDelay <= 0)
        {
            //find new clip
            for (int i = 0; i < BB_VOICESTACKMAX; i++)
            {
                // Slots are scanned in order, so slot 0 (high priority) plays first; number n
                // plays _soundVoiceover[n-1].
                if(_voiceStack[i]>0)
                {
                    //play
                    var clip = Play(_soundVoiceover[_voiceStack[i]-1], Camera.main.transform, _soundVoiceVolume, 1f, true, false);

                    //set delay
                    _voiceDelay = clip.clip.length;

                    //remove from stack
                    _voiceStack[i] = 0;
                    return;
                }
            }
        }
        else
        {
            //decrease counter
            _voiceDelay -= Time.deltaTime;
        }
    }
    /// <summary>
    /// Enable/disable audio globably
    /// </summary>
    /// <param name="state">State</param>
    public void EnableSound(bool state)
    {
        // Pauses every AudioSource through the listener rather than stopping them.
        AudioListener.pause = !state;
    }
    /// <summary>
    /// Enable/disable soundtrack
    /// </summary> 
    /// <param name="state">State</param>
    public void EnableSoundTrack(bool state)
    {
        //check current state
        if (!state)
        {
            //stop and destroy
            if (_soundTrackCurrent != null)
            {
                _soundTrackCurrent.Stop();
                // Only the AudioSource component is destroyed, not its GameObject.
                UnityEngine.Object.Destroy(_soundTrackCurrent);
                _soundTrackCurrent = null;
            }
        }

        //switch flag
        _soundTrackEnable = state;
    }
    /// <summary>
    /// Enable/disable voices
    /// </summary> 
    /// <param name="state">State</param>
    public void EnableVoices(bool state)
    {
        if (!state)
        {
            //flush stack if it disable
            VoiceFlushStack();
        }

        //switch flag
        _soundVoicesEnable = state;
    }
}
