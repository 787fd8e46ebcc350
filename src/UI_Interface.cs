/*
 * Drives the main on-screen info and the buttons that open the option panels. Start looks the
 * panels up by name into static fields that the button handlers use, so the handlers depend on
 * Start having run. Every frame, Update rewrites TextInfo from Belote's static game state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable] // Nécessaire pour qu'il puisse apparaître dans l'inspecteur d'Unity
public class UI_Interface : MonoBehaviour
{

    public Text TextInfo;
    public Text TextMessagePourJoueur;
    public static GameObject PanelNewGame;
    public static GameObject PanelScore;
    public static GameObject PanelOptions;
    public static GameObject PanelEnregistrement;
 
    public virtual void Start()
    {
        // GameObject.Find returns only active objects; the panels hide themselves by scaling to
        // zero, so they stay findable here.
        PanelNewGame = GameObject.Find("Panel-NewGame");
        PanelScore = GameObject.Find("Panel-Score");
        PanelOptions = GameObject.Find("Panel-Options");
        PanelEnregistrement = GameObject.Find("Panel-Enregistrement");
        TextInfo.text = "En attente de preneur";
        // Reads the flag that UI_PanelEnregistrement sets in its own Start, so the button is
        // hidden only if that Start has already run.
        if (UI_PanelEnregistrement.registered)
        {
            GameObject.Find("Button-Enregistrement").gameObject.SetActive(false);
        }
    }

    public virtual void Update()
    {
        // A trump colour above 0 switches the text to a summary of the current hand; otherwise,
        // after the first round, the last round's short result is shown.
        if (Belote.jeu_CoulAtout > 0)
        {
            string S_ptstr;
            // A target of 50000 is displayed as twelve deals instead of a point count.
            if (Belote.jeu_PointsPourGagnerPartie == 50000)
            {
                S_ptstr = "12 donnes";
            }
            else
            {
                S_ptstr = Belote.jeu_PointsPourGagnerPartie.ToString();
            }

            TextInfo.text =
            " Preneur  : " + Belote.PreneurStr() + "\n" +
            " Atout : " + Belote.CoulStr(Belote.jeu_CoulAtout) + "\n" +
            " Partie en : " + S_ptstr + "\n" +
            " Score  : NOUS : " + Belote.jeu_PtsGlobalNous + " EUX : " + Belote.jeu_PtsGlobalEux;
        }
        else
        {
            if (Belote.jeu_MeneNum > 1)
            {
                TextInfo.text = "Dernière manche: \n" + Belote.jeu_ResultatPartieTexteResumeCourt;
            }
        }
    }

    public virtual void EnvoieMessageAJoueur(string text)
    {
        TextMessagePourJoueur.text = text;
    }


    public virtual void ButtonOpenNewgamePanelClick()
    {
        // Each button flips its panel according to the panel script's visible flag, sending
        // HidePanel or ShowPanel by name.
        if (PanelNewGame.GetComponent<UI_PanelNewGame>().visible == true)
        {
            PanelNewGame.SendMessage("HidePanel");
        }
        else
        {
            PanelNewGame.SendMessage("ShowPanel");
        }
    }

    public virtual void ButtonOpenScorePanelClick()
    {
        if (PanelScore.GetComponent<UI_PanelScore>().visible == true)
        {
            PanelScore.SendMessage("HidePanel");
        }
        else
        {
            PanelScore.SendMessage("ShowPanel");
        }
    }

    public virtual void ButtonOptionGameClick()
    {
        if (PanelOptions.GetComponent<UI_PanelOptions>().visible == true)
        {
            PanelOptions.SendMessage("HidePanel");
        }
        else
        {
            PanelOptions.SendMessage("ShowPanel");
        }
    }


    public virtual void ButtonOpenPanelEnregistrementGameClick()
    {
        if (PanelEnregistrement.GetComponent<UI_PanelEnregistrement>().visible == true)
        {
            PanelEnregistrement.SendMessage("HidePanel");
        }
        else
        {
            PanelEnregistrement.SendMessage("ShowPanel");
        }
    }

    public virtual void ButtonQuitGameClick()
    {
        Application.Quit();
    }



}
