/*
 * Shows a second-round take prompt where each suit button sets its own public flag and the refuse
 * button sets PrendsPas, leaving the answer for other code to poll. Start clears all five flags
 * and hides the panel by tweening it to zero scale in a tenth of a second. ShowPanel and HidePanel
 * then tween over two seconds and skip the tween when the visible flag already matches.
 */
using UnityEngine;

using System;

using UnityEngine.UI;


using UnityEngine.SceneManagement;



[Serializable]
public class UI_PanelPrends2 : MonoBehaviour
{
    /// <summary>
    /// Several flags can be true at once if several buttons are clicked, since no handler clears
    /// the others.
    /// </summary>
    public bool PrendsACoeur;
    public bool PrendsACarreau;
    public bool PrendsAPique;
    public bool PrendsATrefle;
    public bool PrendsPas;
    private GameObject PanelPrends;
    public bool visible;
    public Vector3 OriginalScale;
    public virtual void Start()
    {
        PrendsACoeur = false;
        PrendsACarreau = false;
        PrendsAPique = false;
        PrendsATrefle = false;
        PrendsPas = false;
        PanelPrends = this.transform.gameObject;
        OriginalScale = PanelPrends.transform.localScale;
        // OriginalScale is captured before shrinking to zero, so ShowPanel can restore the scene size.
        iTween.ScaleTo(PanelPrends, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "easeType", "easeInOutExpo", "time", 0.1f));
        visible = false;
    }

    public virtual void ButtonModalClickCarreau()
    {
        PrendsACarreau = true;
        Debug.Log("J1 prends au 2eme tour a carreau avec le bouton");
    }

    public virtual void ButtonModalClickCoeur()
    {
        PrendsACoeur = true;
        Debug.Log("J1 prends au 2eme tour a coeur avec le bouton");
    }

    public virtual void ButtonModalClickPique()
    {
        PrendsAPique = true;
        Debug.Log("J1 prends au 2eme tour a pique avec le bouton");
    }

    public virtual void ButtonModalClickTrefle()
    {
        PrendsATrefle = true;
        Debug.Log("J1 prends au 2eme tour a trefle avec le bouton");
    }

    public virtual void ButtonModalClickNON()
    {
        PrendsPas = true;
        Debug.Log("J1 prends pas au 2eme tour  avec le bouton");
    }

    public virtual void HidePanel()
    {
        if (visible)
        {
            iTween.ScaleTo(PanelPrends, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "easeType", "easeInOutExpo", "time", 2));
        }

        visible = false;
    }

    public virtual void ShowPanel()
    {
        // The flag is set even when no tween runs, so repeated calls leave the panel where it is.
        if (!visible)
        {
            iTween.ScaleTo(PanelPrends, iTween.Hash("scale", OriginalScale, "easeType", "easeInOutElastic", "time", 2));
        }

        visible = true;
    }
}
