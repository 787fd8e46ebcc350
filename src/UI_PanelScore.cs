using UnityEngine;

using System;
using System.Text;

using UnityEngine.UI;


using UnityEngine.SceneManagement;



[Serializable]
public class UI_PanelScore : MonoBehaviour
{
    public bool ModalButtonClicked;
    private GameObject PanelScore;
    public bool visible;
    public Vector3 OriginalScale;
    public ScrollRect ScoreScrollRectNous;
    public ScrollRect ScoreScrollRectEux;
    public Text ZoneTexteNous;
    public Text ZoneTexteEux;
    public GameObject TexteScoreFinMene;
    /// <summary>
    /// Line separator for the end-of-hand text; AppendLine in the columns uses Environment.NewLine
    /// instead.
    /// </summary>
    string saut = "\n";
    public virtual void Start()
    {
        PanelScore = this.transform.gameObject;
        OriginalScale = PanelScore.transform.localScale;
        iTween.ScaleTo(PanelScore, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "easeType", "easeInOutExpo", "time", 0.1f));
        visible = false;
    }

    // Ce sous-programme ajoute une ligne dans le Texte du score de la fin de la mene --> Texte qui se trouve dans le Panel Score
    // Il sert a afficher sur un score a la fin d'une mene d'une partie comme par exemple les Points gagnés a l'annonce ou pour les plis

    public virtual void ScoreTextPointsFinMeneAdd(string t)
    {
        // The first line added after a clear begins with a newline, since saut is prepended to the
        // old text.
        var texte = TexteScoreFinMene.GetComponent<Text>();
        texte.text = texte.text + saut + t;
    }

    // Ce sous-programme efface toutes les lignes du score de la fin de la mene du panel score
    // Il sert par exemple a effacer le texte des points gagnés a l'annonce ou pour les plis et recommencer a 0

    public virtual void ScoreTextPointsFinMeneClear()
    {
        TexteScoreFinMene.GetComponent<Text>().text = "";
    }

    // Cette sous-procedure permet d'ajouter en bas du score une ligne a l'equipe eux
    // Il sert a afficher sur le score les points de l'equipe eux a la fin d'une mene

    public virtual void ScoreColumnAddEux(string texteEux)
    {
        // Each line is prefixed with a space and ends with a newline, so the column text always
        // ends in a blank line.
        StringBuilder ScoreToEux = new StringBuilder(ZoneTexteEux.text);
        ScoreToEux.AppendLine(" " + texteEux);
        ZoneTexteEux.text = ScoreToEux.ToString();
        // The rebuild and canvas update let the content size grow before scrolling; without them
        // position 0 would use the old height and miss the new line.
        LayoutRebuilder.ForceRebuildLayoutImmediate(ZoneTexteEux.rectTransform);
        Canvas.ForceUpdateCanvases();
        // 0 is the bottom of a ScrollRect, keeping the newest score in view.
        ScoreScrollRectEux.verticalNormalizedPosition = 0f;
    }

    // Cette sous-procedure permet d'ajouter en bas du score une ligne a l'equipe nous
    // Il sert a afficher sur le score les points de l'equipe nous (Nord-Sud) a la fin d'une mene.

    public virtual void ScoreColumnAddNous(string texteNous)
    {
        StringBuilder ScoreToNous = new StringBuilder(ZoneTexteNous.text);
        ScoreToNous.AppendLine(" " + texteNous);
        ZoneTexteNous.text = ScoreToNous.ToString();
        LayoutRebuilder.ForceRebuildLayoutImmediate(ZoneTexteNous.rectTransform);
        Canvas.ForceUpdateCanvases();
        ScoreScrollRectNous.verticalNormalizedPosition = 0f;
    }

    /// <summary>
    /// Clears both columns only; the end-of-hand text is emptied by ScoreTextPointsFinMeneClear.
    /// </summary>
    public virtual void ScoreColumnClear()
    {
        ZoneTexteNous.text = "";
        ZoneTexteEux.text = "";
    }

    public virtual void ButtonModalClickContinuer()
    {
        ModalButtonClicked = true;
        HidePanel();
    }

    public virtual void HidePanel()
    {
        if (visible)
        {
            iTween.ScaleTo(PanelScore, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "easeType", "easeInOutExpo", "time", 2));
        }

        visible = false;
    }

    public virtual void ShowPanel()
    {
        // The flag is reset on each show so the caller waits for a fresh Continuer click.
        ModalButtonClicked = false;

        if (!visible)
        {
            iTween.ScaleTo(PanelScore, iTween.Hash("scale", OriginalScale, "easeType", "easeInOutElastic", "time", 2));
        }

        visible = true;
    }
}
