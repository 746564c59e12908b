/*
 * Plays background music by category, choosing random clips one after another. Awake makes sure an
 * AudioSource exists, sets its volume and starts menu music after a short delay. Play switches
 * category by restarting the playSchedule coroutine, which loops over random clips of that
 * category until a null clip ends it. currentType stops a repeated Play of the same category from
 * restarting the music.
 */
using UnityEngine;
using System.Collections;

public class MusicManager : MonoBehaviour {
    public AudioClip[] menueMusicsClip;
    public AudioClip[] levelMusicsClip;
    public AudioClip[] storyMusicClip;

	public enum MusicType{
		None,
		LevelMusic,
		MenuMusic,
		StoryMusic
	};
	
	MusicType currentType = MusicType.None;

    /// <summary>
    /// Name arrays hidden from the Inspector. Their length decides whether a category plays and
    /// sets the range of the random pick.
    /// </summary>
    [HideInInspector]
	public string[] menueMusics;
    [HideInInspector]
	public string[] levelMusics;
    [HideInInspector]
	public string[] storyMusic;
	
    public int currentClip;
	void Init()
	{
		Play (MusicType.MenuMusic);
	}
	
	void Awake()
	{
		if( audio == null )
			gameObject.AddComponent<AudioSource>();
		
		audio.volume = 0.5f;
		// Menu music starts through Init, 0.1 seconds after Awake.
		Invoke ("Init", 0.1f);
	}
	
	IEnumerator playSchedule(MusicType type)
    {
        // Stops whatever is playing. For a category with no names the coroutine ends here and
        // leaves silence.
        currentClip = 0;
        audio.Stop();

        switch (type)
        {
            case MusicType.LevelMusic:                

                if (levelMusics != null && levelMusics.Length > 0)
                {
                    while (true)
                    {
                        // The index comes from the name array's length but reads the clip array,
                        // so the clip array must be at least as long as the name array. An empty
                        // clip array leaves clip null and ends the loop.
                        int random = Random.Range(0, levelMusics.Length);

                        AudioClip clip = null;

                        if (levelMusicsClip.Length > 0)
                        {
                            clip = levelMusicsClip[random];
                        }
                        
                        if (clip == null) yield break;
                        
                        audio.clip = clip;
                        audio.loop = false;
                        audio.Play();
                        
                        // Polls every 5 seconds, so the next pick can start up to 5 seconds after
                        // a clip ends, and the same clip can be picked twice in a row.
                        while (audio.isPlaying)
                        {
                            yield return new WaitForSeconds(5.0f);
                        }  
                    }
                }
                
                break;

            case MusicType.MenuMusic:

                if (menueMusics != null && menueMusics.Length > 0)
                {
                    while (true)
                    {
                        int random = Random.Range(0, menueMusics.Length);

                        AudioClip clip = null;

                        if (menueMusicsClip.Length > 0)
                        {
                            clip = menueMusicsClip[random];
                        }

                        if (clip == null) yield break;
                        
                        audio.clip = clip;
                        audio.loop = false;
                        audio.Play();                        

                        while (audio.isPlaying)
                        {
                            yield return new WaitForSeconds(5.0f);
                        }                        
                    }
                }

                break;
            case MusicType.StoryMusic:

                if (storyMusic != null && storyMusic.Length > 0)
                {
                    while (true)
                    {
                        int random = Random.Range(0, storyMusic.Length);
                        
                        AudioClip clip = null;

                        if (storyMusicClip.Length > 0)
                        {
                            clip = storyMusicClip[random];
                        }

                        if (clip == null) yield break;
                        
                        audio.clip = clip;
                        audio.loop = false;
                        audio.Play();

                        while (audio.isPlaying)
                        {
                            yield return new WaitForSeconds(5.0f);
                        }                        
                    }
                }

                break;
        }
	}

	void Start () {
	
	}

	public void Play(MusicType type)
	{
		// A request for the category already set is ignored, so calling Play every frame keeps the
		// current track playing.
		if( currentType == type )
			return;
		
		currentType = type;
		// The coroutine is stopped and started by string name, which is what lets StopCoroutine
		// find the running schedule.
		StopCoroutine( "playSchedule" );
		StartCoroutine( "playSchedule", type );
	}

    void OnLevelWasLoaded()
    {
        // After a scene load, a clip that is set but not playing is started again.
        if (audio.clip != null && !audio.isPlaying)
            audio.Play();
    }
}
