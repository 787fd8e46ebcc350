/*
 * Scales this GameObject in and out as a yes/no take prompt and records the player's button choice
 * in two public flags for other code to read. Start clears both flags and shrinks the panel almost
 * at once so it starts hidden; the show and hide methods tween between zero and the recorded
 * scale.
 */
using UnityEngine;

using System;

using UnityEngine.UI;


using UnityEngine.SceneManagement;



[Serializable]
public class UI_PanelPrends1 : MonoBehaviour
{
    /// <summary>
    /// Both flags only go from false to true here; nothing in this class clears them after Start.
    /// </summary>
    public bool Prends;
    public bool PrendsPas;
    private GameObject PanelPrends;
    public bool visible;
    public Vector3 OriginalScale;
    public virtual void Start()
    {
        Prends = false;
        PrendsPas = false;
        PanelPrends = this.transform.gameObject;
        OriginalScale = PanelPrends.transform.localScale;
        iTween.ScaleTo(PanelPrends, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "easeType", "easeInOutExpo", "time", 0.1f));
        visible = false;
    }

    public virtual void Update()
    {
    }

    public virtual void ButtonModalClickOUI()
    {
        Prends = true;
        Debug.Log("J1 prends avec le bouton");
    }

    public virtual void ButtonModalClickNON()
    {
        PrendsPas = true;
        Debug.Log("J1 prends pas avec le bouton");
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
        if (!visible)
        {
            iTween.ScaleTo(PanelPrends, iTween.Hash("scale", OriginalScale, "easeType", "easeInOutElastic", "time", 2));
        }

        visible = true;
    }
}
