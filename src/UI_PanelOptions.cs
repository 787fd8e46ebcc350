/*
 * Scales its own GameObject in and out as an options panel and maps toggle callbacks onto shared
 * Belote game settings, applying some of them to the engine at once through audio pause and time
 * scale. Start records the scene scale and shrinks the panel almost instantly, so it begins
 * hidden. ShowPanel and HidePanel then animate between zero and that recorded scale over two
 * seconds. The SetOnLoad methods take a stored value, apply it, and check the matching named
 * toggle so the UI agrees with the setting.
 */
using UnityEngine;

using System;

using UnityEngine.UI;


using UnityEngine.SceneManagement;



[Serializable]
public class UI_PanelOptions : MonoBehaviour
{
    private GameObject PanelOptions;
    public bool visible;
    /// <summary>
    /// Read in Start before the first shrink; ShowPanel tweens back to it, so it is the panel's
    /// shown size.
    /// </summary>
    public Vector3 OriginalScale;
    public virtual void Start()
    {
        PanelOptions = this.transform.gameObject;
        OriginalScale = PanelOptions.transform.localScale;
        iTween.ScaleTo(PanelOptions, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "easeType", "easeInOutExpo", "time", 0.1f));
        visible = false;
    }

    public virtual void ShowPanel()
    {
        if (!visible)
        {
            iTween.ScaleTo(PanelOptions, iTween.Hash("scale", OriginalScale, "easeType", "easeInOutElastic", "time", 2));
        }

        visible = true;
    }

    public virtual void HidePanel()
    {
        if (visible)
        {
            iTween.ScaleTo(PanelOptions, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "easeType", "easeInOutExpo", "time", 2));
        }

        visible = false;
    }

    public virtual void PanelOptions_ButtonClickAppliquer()
    {
        HidePanel();
    }

    public virtual void PanelOptions_ToggleScoreOn()
    {
        Belote.jeu_MontreScoreFindeMene = true;
    }

    public virtual void PanelOptions_ToggleScoreOff()
    {
        Belote.jeu_MontreScoreFindeMene = false;
    }

    /// <summary>
    /// Stores the value, then checks Toggle-ScoreOff for false or Toggle-ScoreOn for true.
    /// GameObject.Find only finds active objects, so the named toggle must be active or the
    /// GetComponent call throws.
    /// </summary>
    public virtual void PanelOptions_SetOnLoadToggleValueMontreScoreFindeMeneDujeu(bool value)
    {
        Belote.jeu_MontreScoreFindeMene = value;

        if (!value)
        {
            GameObject.Find("Toggle-ScoreOff").GetComponent<Toggle>().isOn = true;
        }

        else
        {
            GameObject.Find("Toggle-ScoreOn").GetComponent<Toggle>().isOn = true;
        }
    }

    public virtual void PanelOptions_ToggleSonOn()
    {
        Belote.jeu_SonDuJeu = true;
        // Sound off means the listener is paused, which silences all audio in the scene until it
        // is turned back on.
        AudioListener.pause = !Belote.jeu_SonDuJeu;
    }

    public virtual void PanelOptions_ToggleSonOff()
    {
        Belote.jeu_SonDuJeu = false;
        AudioListener.pause = !Belote.jeu_SonDuJeu;
    }

    /// <summary>
    /// Applies value only to the audio listener, where false pauses it, and checks Toggle-SonOff or
    /// Toggle-SonOn; Belote.jeu_SonDuJeu is not written here.
    /// </summary>
    public virtual void PanelOptions_SetOnLoadToggleValueSonDujeu(bool value)
    {
        AudioListener.pause = !value;

        if (!value)
        {
            GameObject.Find("Toggle-SonOff").GetComponent<Toggle>().isOn = true;
        }

        else
        {
            GameObject.Find("Toggle-SonOn").GetComponent<Toggle>().isOn = true;
        }
    }

    public virtual void PanelOptions_ToggleSetSpeed1()
    {
        Belote.jeu_Speed = 1;
        Time.timeScale = Belote.jeu_Speed;
    }

    public virtual void PanelOptions_ToggleSetSpeed2()
    {
        Belote.jeu_Speed = 2;
        Time.timeScale = Belote.jeu_Speed;
    }

    public virtual void PanelOptions_ToggleSetSpeed3()
    {
        Belote.jeu_Speed = 3;
        Time.timeScale = Belote.jeu_Speed;
    }

    /// <summary>
    /// Sets the setting and Time.timeScale to S, then checks the matching toggle, so S = 2 checks
    /// ToggleVitesse2. A value outside 1 to 3 still changes timeScale but checks no toggle.
    /// </summary>
    public virtual void PanelOptions_SetOnLoadToggleValuejeu_Speed(int S)
    {
        Belote.jeu_Speed = S;
        Time.timeScale = S;

        switch (S)
        {
            case 1:
                GameObject.Find("ToggleVitesse1").GetComponent<Toggle>().isOn = true;
                break;
            case 2:
                GameObject.Find("ToggleVitesse2").GetComponent<Toggle>().isOn = true;
                break;
            case 3:
                GameObject.Find("ToggleVitesse3").GetComponent<Toggle>().isOn = true;
                break;
        }
    }

    public virtual void PanelOptions_ToggleMelangeChaqueDonneYes()
    {
        Belote.jeu_MelangeAchaqueDonne = true;
    }

    public virtual void PanelOptions_ToggleMelangeChaqueDonneNo()
    {
        Belote.jeu_MelangeAchaqueDonne = false;
    }

    public virtual void PanelOptions_SetOnLoadToggleValuejeu_MelangeAchaqueDonne(bool value)
    {
        Belote.jeu_MelangeAchaqueDonne = value;

        if (!value)
        {
            GameObject.Find("ToggleMelangeChaqueDonneNo").GetComponent<Toggle>().isOn = true;
        }

        else
        {
            GameObject.Find("ToggleMelangeChaqueDonneYes").GetComponent<Toggle>().isOn = true;
        }
    }
}
