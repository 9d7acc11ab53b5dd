using UnityEngine;

/// <summary>
/// Links the music, sound and network toggles to PlayerPrefs keys and to the game's audio and
/// registration state. Start restores each toggle from the saved value, defaulting to on. The
/// switch methods save the new state and apply it.
/// </summary>
public class settingsScreen : MonoBehaviour
{
    public UIStateToggleBtn music;
    public UIStateToggleBtn sounds;
    public UIStateToggleBtn net3g;


    public settingsScreen()
    {

    }

    public void musicSwitch()
    {

        if (music.StateName == "on")
        {
            PlayerPrefs.SetInt("music", 1);
            // Only switches the jukebox when its state differs from the toggle, so repeated
            // presses don't restart the fade.
            if (JukeboxScript.soundOff)
            {
                JukeboxScript.switchOnSound(1.0f);
            }
        }
        else
        {
            PlayerPrefs.SetInt("music", 0);
            if (!JukeboxScript.soundOff)
            {
                JukeboxScript.switchOffSound(1.0f);
            }
        }

    }

    public void soundsSwitch()
    {
        bool is_on = sounds.StateName == "on";
        if (is_on)
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
        }

        JumperInterfaceInterface.soundIsOn = (sounds.StateName == "on");
    }

    public void net3GSwitch()
    {
        bool enableNet = (net3g.StateName == "on");
        RegisterStart.setAppNetEnable(enableNet);
        // Starts network registration once, only when the net setting is enabled and registration
        // has not completed yet.
        if (!RegisterStart.doneNetReg && enableNet)
        {
            StartCoroutine(RegisterStart.netReg());
        }
    }
	


    void Start()
    {
    	// Missing keys default to 1, so a first launch has sound and music on.
    	int snd = PlayerPrefs.GetInt("sound", 1);
		int mus = PlayerPrefs.GetInt("music", 1);
		JumperInterfaceInterface.soundIsOn = snd != 0;
		
		if (snd==0) {
			sounds.SetToggleState("off");
		}
		if (mus==0) {
			music.SetToggleState("off");
		}
		
		// The net toggle is optional; screens without it skip this restore.
		if (net3g!=null)
		{
			if ( !RegisterStart.getAppNetEnable() )
			{
				net3g.SetToggleState("off");
			}
		}
    }

    // Update is called once per frame
    void Update()
    {

    }
}
