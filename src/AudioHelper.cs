using UnityEngine;
using System.Collections;

/// <summary>
/// Each overload fills the missing arguments: volume 1, pitch 1, no loop and a default object name.
/// </summary>
public class AudioHelper : MonoBehaviour
{
    /// <summary>
    /// Create a gameObject to hold and play AudioClip
    /// </summary>
    public static void CreatePlayAudioObject(AudioClip aClip)
    {
        CreatePlayAudioObject(aClip, 1);
    }

    /// <summary>
    /// Create a gameObject to hold and play AudioClip
    /// </summary>
    public static void CreatePlayAudioObject(AudioClip aClip, float vol)
    {
        CreatePlayAudioObject(aClip, vol, 1);
    }

    /// <summary>
    /// Create a gameObject to hold and play AudioClip
    /// </summary>
    public static void CreatePlayAudioObject(AudioClip aClip, float vol, float pitch)
    {
        CreatePlayAudioObject(aClip, vol, pitch, false);
    }

    /// <summary>
    /// Create a gameObject to hold and play AudioClip
    /// </summary>
    public static void CreatePlayAudioObject(AudioClip aClip, float vol,
        float pitch, bool dLoop)
    {
        CreatePlayAudioObject(aClip, vol, pitch, dLoop, "AudioPlayObject");
    }

    /// <summary>
    /// Create a gameObject to hold and play AudioClip
    /// </summary>
    public static void CreatePlayAudioObject(AudioClip aClip, float vol,
        float pitch, bool dLoop, string objName)
    {
        // One-shot sound object, destroyed 0.5 s after the clip length. A looping clip also ends
        // at that time.
        GameObject audioObject = new GameObject(objName);
        audioObject.transform.position = Vector3.zero;
        audioObject.AddComponent<AudioSource>();
        
        AudioSource aSource = audioObject.GetComponent<AudioSource>();
        aSource.playOnAwake = false;
        aSource.rolloffMode = AudioRolloffMode.Linear;
        aSource.loop = dLoop;
        aSource.clip = aClip;
        aSource.pitch = pitch;
        // A volume of 0 is treated as 1, so silence cannot be requested through this call.
        aSource.volume = vol == 0 ? 1f : vol;
        aSource.Play();
        Destroy(audioObject, aClip.length + 0.5f);
    }

    /// <summary>
    /// Gets a created and playing audio object
    /// </summary>
    public static GameObject CreateGetPlayAudioObject(AudioClip aClip)
    {
        return CreateGetPlayAudioObject(aClip, 1);
    }

    /// <summary>
    /// Gets a created and playing audio object
    /// </summary>
    public static GameObject CreateGetPlayAudioObject(AudioClip aClip, float vol)
    {
        return CreateGetPlayAudioObject(aClip, vol, 1f);
    }

    /// <summary>
    /// Gets a created and playing audio object
    /// </summary>
    public static GameObject CreateGetPlayAudioObject(AudioClip aClip, float vol, float pitch)
    {
        return CreateGetPlayAudioObject(aClip, vol, pitch, false);
    }

    /// <summary>
    /// Gets a created and playing audio object
    /// </summary>
    public static GameObject CreateGetPlayAudioObject(AudioClip aClip, float vol,
        float pitch, bool dLoop)
    {
        return CreateGetPlayAudioObject(aClip, vol, pitch, dLoop, "ReturnedAudioPlayObject");
    }

    /// <summary>
    /// Gets a created and playing audio object
    /// </summary>
    public static GameObject CreateGetPlayAudioObject(AudioClip aClip, float vol,
        float pitch, bool dLoop, string objName)
    {
        // Carries DoNotDestroy and has no timed destroy, so it survives scene loads until the
        // caller destroys it.
        GameObject audioObject = new GameObject(objName);
        audioObject.transform.position = Vector3.zero;
        AudioSource aSource = audioObject.AddComponent<AudioSource>();
		audioObject.AddComponent<DoNotDestroy>();
        aSource.playOnAwake = false;
        aSource.rolloffMode = AudioRolloffMode.Linear;
        aSource.loop = dLoop;
        aSource.clip = aClip;        
        aSource.pitch = pitch;
        aSource.volume = vol == 0 ? 1f : vol;
        aSource.Play();
        return audioObject;
    }

    /// <summary>
    /// Fade the audio of an object
    /// </summary>
    public static IEnumerator FadeAudio(
    GameObject aObject, float startVolume, float endVolume, float fadeSpeed, System.Action OnComplete)
    {
        // The object must have an AudioSource. A stopped source is started so the fade can be
        // heard.
        AudioSource aSource = aObject.GetComponent<AudioSource>();

        if (!aSource.isPlaying)
        {
            aSource.Play();
        }

        float t = 0;
        while (t < 1.0f)
        {
            // fadeSpeed is the fade length in seconds. A value of 2 adds 0.5 per second, so the
            // fade takes 2 seconds.
            t += Time.deltaTime * (1 / fadeSpeed);            
            // Mathf.Lerp clamps t, so the last step sets exactly endVolume.
            aSource.volume = Mathf.Lerp(startVolume, endVolume, t);
            yield return new WaitForEndOfFrame();
        }
        // Called once after the fade ends. It must not be null; callers pass an empty lambda when
        // nothing is needed.
        OnComplete();
    }    
}
