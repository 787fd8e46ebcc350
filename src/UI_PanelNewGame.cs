/*
 * Runs the new-game panel. ShowPanel scales the panel in and sets which options are available from
 * UI_PanelEnregistrement.registered. The start button turns the toggles into settings for
 * Belote.NouvellePartie before telling SceneJeu to begin. The rotation handlers let the player
 * change Belote.jeu_SensRotation only while the game is stopped or finished; otherwise they push
 * the current value back onto the toggles.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable] // Nécessaire pour qu'il puisse apparaître dans l'inspecteur d'Unity
public class UI_PanelNewGame : MonoBehaviour
{

    public bool visible = false;
    public Vector3 OriginalScale;
    private GameObject PanelNewGame;
    public virtual void Start()
    { 
        PanelNewGame = transform.gameObject;
        OriginalScale = PanelNewGame.transform.localScale;
        // Shrinks the panel to zero in 0.1 s at start while keeping it active, so it can still be
        // found by name and shown later.
        iTween.ScaleTo(PanelNewGame, iTween.Hash("scale", new Vector3(0.0f, 0.0f, 0.0f), "easeType", "easeInOutExpo", "time", 0.1f));
		visible = false;

        
    }
    
    public virtual void ShowPanel()
    {
        if (!visible)
        {
            iTween.ScaleTo(PanelNewGame, iTween.Hash("scale", OriginalScale, "easeType", "easeInOutElastic", "time", 2));
        }
        visible = true;
        // The 1000 to 5000 point toggles and the 12-deal toggle are interactable only when
        // registered. The TextOrder notice shows only when not registered, and 500 points is
        // re-selected each time the panel opens.
        bool currentValue = UI_PanelEnregistrement.registered;
        GameObject.Find("Toggle-1000Pts").GetComponent<Toggle>().interactable = currentValue;
        GameObject.Find("Toggle-1500Pts").GetComponent<Toggle>().interactable = currentValue;
        GameObject.Find("Toggle-2000Pts").GetComponent<Toggle>().interactable = currentValue;
        GameObject.Find("Toggle-5000Pts").GetComponent<Toggle>().interactable = currentValue;
        GameObject.Find("Toggle-12Donnes").GetComponent<Toggle>().interactable = currentValue;
        GameObject.Find("TextOrder").GetComponent<Text>().gameObject.SetActive(!currentValue);
        GameObject.Find("Toggle-500Pts").GetComponent<Toggle>().isOn = true;
    }

    public virtual void HidePanel()
    {
        if (visible)
        {
            iTween.ScaleTo(PanelNewGame, iTween.Hash("scale", new Vector3(0.0f, 0.0f, 0.0f), "easeType", "easeInOutExpo", "time", 2));
        }
        visible = false;
    }
   

    public virtual void PanelNewGame_ButtonClickNouvellePartie()
    {
        Belote.PartieType p_typepartie = Belote.PartieType.Gt_Automatique;
        Belote.PartieRotType p_Rotpartie = Belote.PartieRotType.Ro_horaire;
        Belote.PartiePoints p_Points = Belote.PartiePoints.Gt_12Donnes;

        Debug.Log("Clic sur bouton nouvelle partie");

        // The panel starts closing before the toggles are read; hiding only scales it, so the
        // lookups below still find the toggles.
        HidePanel();

        if (GameObject.Find("Toggle-Automatique").GetComponent<Toggle>().isOn)
        {
            p_typepartie = Belote.PartieType.Gt_Automatique;
        }
        else
        {
            p_typepartie = Belote.PartieType.Gt_Normal;
        }

        if (GameObject.Find("Toggle-rotationAH").GetComponent<Toggle>().isOn)
        {
            p_Rotpartie = Belote.PartieRotType.Ro_antihoraire;
        }
        else
        {
            p_Rotpartie = Belote.PartieRotType.Ro_horaire;
        }

        // Targets are tested in a fixed order and each match overwrites the previous one, so if
        // several toggles are on, the later one wins. If none is on, the 12-deal default stays.
        if (GameObject.Find("Toggle-500Pts").GetComponent<Toggle>().isOn)
        {
            p_Points = Belote.PartiePoints.Gt_500Points;
        }
        if (GameObject.Find("Toggle-1000Pts").GetComponent<Toggle>().isOn)
        {
            p_Points = Belote.PartiePoints.Gt_1000Points;
        }
        if (GameObject.Find("Toggle-1500Pts").GetComponent<Toggle>().isOn)
        {
            p_Points = Belote.PartiePoints.Gt_1500Points;
        }
        if (GameObject.Find("Toggle-2000Pts").GetComponent<Toggle>().isOn)
        {
            p_Points = Belote.PartiePoints.Gt_2000Points;
        }
        if (GameObject.Find("Toggle-5000Pts").GetComponent<Toggle>().isOn)
        {
            p_Points = Belote.PartiePoints.Gt_5000Points;
        }
        if (GameObject.Find("Toggle-12Donnes").GetComponent<Toggle>().isOn)
        {
            p_Points = Belote.PartiePoints.Gt_12Donnes;
        }


        Debug.Log("Partie Type = " + p_typepartie + " Pt " + p_Points + " " + p_Rotpartie);
        // Belote's new game is set up first, and then SceneJeu receives GameNouvellePartie by
        // name.
        Belote.NouvellePartie(p_typepartie, p_Rotpartie, p_Points);

        // Ecrase le sens de la rotation si on appui sur start ou charger
        GameObject.Find("SceneJeu").SendMessage("GameNouvellePartie");
 
    }

    // Fonction appelées qui change les radio clic en fonction de l'état en cours
    public virtual void PanelNewGame_SetOnLoadToggleValuejeu_SensRotation(int Sr)
    {
        // The value is stored before the toggles are updated. A value of -1 selects the clockwise
        // toggle, 1 selects the anticlockwise one, and any other value leaves both unchanged.
        Belote.jeu_SensRotation = Sr;
        Debug.Log("Appel fonction PanelNewGame_SetOnLoadToggleValuejeu_SensRotation");
        if (Sr == -1)
        {
            GameObject.Find("Toggle-rotationH").GetComponent<Toggle>().isOn = true;
        }
        if (Sr == 1)
        {
            GameObject.Find("Toggle-rotationAH").GetComponent<Toggle>().isOn = true;
        }

    }

    // Fonction appelées qui change les radio clic en fonction de l'état en cours
    public virtual void PanelNewGame_ToggleSensDeRotationEnHoraire()
    {
        // Changes take effect only in Phase_Stop or Phase_PartieFinie. During play, the current
        // direction is reapplied to the toggles, undoing the click.
        if (Game_Principale.Gm.GetGameState() == ClassGameState.PhaseType.Phase_Stop || Game_Principale.Gm.GetGameState() == ClassGameState.PhaseType.Phase_PartieFinie)
        {
            Belote.jeu_SensRotation = -1;
        }
        else
        {
            PanelNewGame_SetOnLoadToggleValuejeu_SensRotation(Belote.jeu_SensRotation); //Remise en force
        }
    }
    public virtual void PanelNewGame_ToggleSensDeRotationEnAntiHoraire()
    {
        if (Game_Principale.Gm.GetGameState() == ClassGameState.PhaseType.Phase_Stop || Game_Principale.Gm.GetGameState() == ClassGameState.PhaseType.Phase_PartieFinie)
        {
            Belote.jeu_SensRotation = 1;
        }
        else
        {
            PanelNewGame_SetOnLoadToggleValuejeu_SensRotation(Belote.jeu_SensRotation); //Remise en force
        }
    }


}
