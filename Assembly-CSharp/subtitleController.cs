/*
 * Plays a one-time voice clip on the shared Voice-tagged audio source and shows up to three
 * GUITexture subtitle parts in the language stored under the ST preference. It starts when the
 * player enters this trigger or, for an altar, when the player has finished praying at the
 * monitored altar. The static s_currentSubtitle is shared by every instance, so a new message
 * hides what another controller shows, and that controller then stops its own timing. Update swaps
 * parts by elapsed time and hides the text when the clip's length has passed or gravity is
 * switching.
 */
using UnityEngine;

public class subtitleController : MonoBehaviour {

	public GameObject m_subtitle;
	public GameObject m_subtitle2;
	public GameObject m_subtitle3;
    public GameObject m_subtitleEN;
    public GameObject m_subtitle2EN;
    public GameObject m_subtitle3EN;
    /// <summary>
    /// These are seconds after the start at which the second and third parts appear. The third is
    /// tested first, so it wins once its time is reached.
    /// </summary>
    public float m_timeDisplaySubtitle2;
	public float m_timeDisplaySubtitle3;
	public AudioClip m_audioToPlay;
	public GameObject m_altarToMonitor;
	/// <summary>
	/// This is set on first play and never cleared in this class, so each controller plays its clip
	/// at most once.
	/// </summary>
	public bool m_voicePlayed;
	
	bool m_subtitlePlayed;
    float m_timerDisplaySubtitle;
	AudioSource m_audioEye;
    bool m_startListeningPray;
    GameObject m_player;

    static GameObject s_currentSubtitle = null;
    GameObject m_lastSubtitle;
    public string m_langSubtitles;
    void Start()
    {
        m_audioEye = GameObject.FindGameObjectWithTag("Voice").GetComponent<AudioSource>();
        m_player = GameObject.FindGameObjectWithTag("Player");

        if (PlayerPrefs.HasKey("ST"))
        {
            m_langSubtitles = PlayerPrefs.GetString("ST");
        }
        else
        {
            m_langSubtitles = "FR";
        }
        // OFF, or any value other than FR and EN, leaves m_lastSubtitle null.
        if (m_langSubtitles == "FR")
        {
            m_lastSubtitle = m_subtitle;
        }
        else if (m_langSubtitles == "EN")
        {
            m_lastSubtitle = m_subtitleEN;
        }
        else
        {
            m_lastSubtitle = null;
        }
    }
	

	void Update ()
    {
        // Destroy takes effect after this frame, so the rest of Update still runs once here.
        if(Application.loadedLevelName == "menu principal")
        {
            if (m_lastSubtitle != null)
                removeSubtitles(m_lastSubtitle);
            Destroy(this.gameObject);
        }
        if(m_player == null )
        {
            m_player = GameObject.FindGameObjectWithTag("Player");
        }
        // If no altar is assigned, this object's name chooses one: 2AltarText watches Altar2 and
        // 3AltarText watches Altar3.
        if(m_altarToMonitor == null)
        {
            if (transform.gameObject.name == "2AltarText")
            {
                m_altarToMonitor = GameObject.Find("Altar2");
            }
            else if (transform.gameObject.name == "3AltarText")
            {
                m_altarToMonitor = GameObject.Find("Altar3");
            }
        }
        if(m_audioEye == null)
        {
            m_audioEye = GameObject.FindGameObjectWithTag("Voice").GetComponent<AudioSource>();
        }
        // currAltar must equal the monitored altar, so finishing a prayer at another altar does
        // not start this message.
        if (isAltar() && m_langSubtitles != "OFF" && m_player.GetComponent<PrayPlayer>().donePraying && !m_voicePlayed && m_player.GetComponent<PrayPlayer>().currAltar == m_altarToMonitor)
        {
            if(s_currentSubtitle != null) //Supprimer le sous titre courant au profit du nouveau message
            { 
                removeSubtitles(s_currentSubtitle);
                s_currentSubtitle = null;
            }
            playAudioClip();
            playSubtitles(m_lastSubtitle);
            s_currentSubtitle = m_lastSubtitle;
        }
        if(m_subtitlePlayed)
        {
            // For example, with parts at 3 and 6 seconds and a 9-second clip, part one shows until
            // 3, part two until 6, part three until 9, and then the text is hidden.
            m_timerDisplaySubtitle += Time.deltaTime;

            // Another controller has taken the shared slot and hid this text when it did, so only
            // the flag is cleared.
            if(s_currentSubtitle != m_lastSubtitle)
            {
                m_subtitlePlayed = false;
            }
            else if(m_timerDisplaySubtitle >= m_audioEye.clip.length)
            {
                m_subtitlePlayed = false;
                m_timerDisplaySubtitle = 0;
                removeSubtitles(m_lastSubtitle);
            }
            else if (m_subtitle3 != null && m_timerDisplaySubtitle >= m_timeDisplaySubtitle3)
            {
                removeSubtitles(m_lastSubtitle);
                if (m_langSubtitles == "FR")
                {
                    m_lastSubtitle = m_subtitle3;
                }
                else if (m_langSubtitles == "EN")
                {
                    m_lastSubtitle = m_subtitle3EN;
                }
                playSubtitles(m_lastSubtitle);
            }
            else if (m_subtitle2 != null && m_timerDisplaySubtitle >= m_timeDisplaySubtitle2)
            {
                // After the second time has passed, this branch hides and re-shows the second part
                // every frame until the third time is reached.
                removeSubtitles(m_lastSubtitle);
                if (m_langSubtitles == "FR")
                {
                    m_lastSubtitle = m_subtitle2;
                }
                else if (m_langSubtitles == "EN")
                {
                    m_lastSubtitle = m_subtitle2EN;
                }
                playSubtitles(m_lastSubtitle);
            }
        }
        // During a gravity switch the shared subtitle is hidden, which also clears this
        // controller's flag and stops its timing.
        if (m_player.GetComponent<gravityController>().duringSwitchGrav && m_subtitlePlayed && s_currentSubtitle != null)
        {
            removeSubtitles(s_currentSubtitle);
            s_currentSubtitle = null;
        }
	}

    void OnTriggerEnter(Collider collision)
    {
        if (collision.tag=="Player" && !m_voicePlayed)
        {
            // removeSubtitles also resets this instance's flag, and playSubtitles sets it again
            // below.
            if(s_currentSubtitle != null)
            { 
                removeSubtitles(s_currentSubtitle);
                s_currentSubtitle = null;
            }
            playAudioClip();
            if (m_langSubtitles != "OFF")
            {
                playSubtitles(m_lastSubtitle);
            }
        }
    }

    void playAudioClip()
    {
        if (!m_voicePlayed)
        {
            m_voicePlayed = true;
            // Assigning the clip to the shared source replaces whatever another controller was
            // playing.
            m_audioEye.clip = m_audioToPlay;
            m_audioEye.Play();
        }
    }

    void playSubtitles(GameObject subtitle)
    {
        m_subtitlePlayed = true;

        subtitle.GetComponent<GUITexture>().enabled = true;
        s_currentSubtitle = subtitle;
    }

    void removeSubtitles(GameObject subtitle)
    {
        // The shared slot and this instance's flag are cleared whichever object is passed.
        subtitle.GetComponent<GUITexture>().enabled = false;
        m_subtitlePlayed = false;
        s_currentSubtitle = null;
    }

    bool isAltar()
    {
        if(m_altarToMonitor != null)
        {
            return true;
        }
        return false;
    }
}
