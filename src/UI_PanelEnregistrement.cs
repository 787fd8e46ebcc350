/*
 * Handles the registration panel. A typed name is normalised and checked against a 12-digit code
 * that Crypte derives from it, and a match sets the static registered flag that other panels read
 * to unlock options. Start shrinks the panel, finds its fields and then runs LicenceChargement to
 * restore a saved pair from PlayerPrefs. A successful entry saves the pair and closes the panel
 * after four seconds.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Runtime.InteropServices;




[Serializable] // Nécessaire pour qu'il puisse apparaître dans l'inspecteur d'Unity
public class UI_PanelEnregistrement : MonoBehaviour
{
    public bool ModalButtonClicked = false;
    private GameObject PanelEnregistrement;
    public bool visible = false;
    public Vector3 OriginalScale;
    public GameObject TexteEnreg;
    public GameObject InputNom;
    public GameObject InputCode;
    public static bool registered = false;
    string saut = "\n";

    public virtual void Start()
    {
        PanelEnregistrement = transform.gameObject;
        OriginalScale = PanelEnregistrement.transform.localScale;
        // The panel is hidden by scaling it to zero rather than deactivating it, so it stays
        // active and can still be found by name.
        iTween.ScaleTo(PanelEnregistrement, iTween.Hash("scale", new Vector3(0.0f, 0.0f, 0.0f), "easeType", "easeInOutExpo", "time", 0.1f));
        visible = false;

        // These lookups must run before LicenceChargement, which writes into the input fields and
        // the message text.
        TexteEnreg = GameObject.Find("TextEnregReussi");
        InputNom = GameObject.Find("InputField-Nom");
        InputCode = GameObject.Find("InputField-Code");
        // Lancement du test de Licence
        LicenceChargement();
    }

    public virtual void ButtonModalClickEnregistrement()
    {
        const string sEnregistrementReussi = "Enregistrement reussi !";
        const string sMAUVAIS_ENREGISTRMT = "Mauvais code ou mauvais nom ! ";
 
        var inputFieldComponent = InputNom.GetComponent<InputField>();
        string NomEntre = inputFieldComponent.text;
        string CodeEntre = InputCode.GetComponent<InputField>().text;

        // Mise en forme du nom
        NomEntre = NomEntre.ToUpper(new CultureInfo("fr-FR", false));
        // The name is uppercased with French rules and stripped of accents before hashing. It is
        // then written back to the field so the user sees the exact string that was checked and
        // saved.
        NomEntre = SansAccent(NomEntre);
        inputFieldComponent.text = NomEntre;


        Text s1CompEnr = TexteEnreg.GetComponent<Text>();
        // The code must equal Crypte of the normalised name and must also differ from one fixed
        // code, which is always refused.
        if (CodeEntre == Crypte(NomEntre) & CodeEntre!="443270356537") //On exclu l'enregistrement par défaut du jeu
        {
            s1CompEnr.text = sEnregistrementReussi;
            registered = true;
            LicenceSauvegarde(NomEntre, CodeEntre);
            // FermeFenetre runs four seconds later through Unity's Invoke, leaving the success
            // message visible in the meantime.
            Invoke("FermeFenetre", 4f);
        }
        else
        {
            s1CompEnr.text = sMAUVAIS_ENREGISTRMT;
        }

    }

    public virtual void LicenceChargement()
    {
        // The defaults apply when nothing was saved. A stored pair is accepted only if the stored
        // code still equals Crypte of the stored name.
        string m_str_nom = PlayerPrefs.GetString("nom", "Entrez votre nom");
        string m_str_licence = PlayerPrefs.GetString("licence", "000000000000");
        // Chargment des licences
        if (m_str_licence == Crypte(m_str_nom))
        {
            registered = true;
            InputNom.GetComponent<InputField>().text = m_str_nom;
            InputCode.GetComponent<InputField>().text = m_str_licence;
            TexteEnreg.GetComponent<Text>().text = "Utilisateur enregistré";
        }
        else
        {
            registered = false;
        }

    }

    public virtual void LicenceSauvegarde(string str_nom, string str_licence)
    {
        Debug.Log("Enregistrement de la licence " + str_nom);
        PlayerPrefs.SetString("nom", str_nom);
        PlayerPrefs.SetString("licence", str_licence);
        PlayerPrefs.Save();

    }

    public virtual void FermeFenetre()
    {
        ModalButtonClicked = true;
        HidePanel();
    }

    static public string Crypte(string name)
    {
        string divers = "SALT_CHANGE_";
        int[] Permut_clef = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
        string NomEntre;

        // Names shorter than 12 characters get 12 spaces appended, and only the first 12
        // characters feed the digits. Names sharing those 12 characters can then differ only
        // through the key digit below.
        if (name.Length < 12) { name = name + "            "; }
        NomEntre = name.Substring(0, 12);

        string[] TchiffreCrypte = new string[12];
        for (int indice = 1; indice <= 12; indice++)
        {
            char chiff = NomEntre[indice - 1];
            int Chiffdivers = divers[indice - 1];
            // Each position yields one ASCII digit computed from the name character and a salt
            // character, both weighted by position. With the identity table in Permut_clef, the
            // digit lands at index indice - 1.
            char Cchiff = Convert.ToChar(((chiff * (indice + 2)) + (Chiffdivers * (indice + 4) / 5)) % 10 + 48);
            TchiffreCrypte[Permut_clef[indice] - 1] = Cchiff.ToString();
        }

        // Clef
        int Cchiffclef = (name.Length + 24) % 10 + 48;
        TchiffreCrypte[5] = ((char)Cchiffclef).ToString();
        return String.Join("", TchiffreCrypte);
    }

    static string SansAccent(String S)
    {
        return MyStrTr(S, "àáâãäçèéêëìíîïñòóôõöùúûüýÿÀÁÂÃÄÇÈÉÊËÌÍÎÏÑÒÓÔÕÖÙÚÛÜÝ",
           "aaaaaceeeeiiiinooooouuuuyyAAAAACEEEEIIIINOOOOOUUUUY");

    }

    static string MyStrTr(string source, string frm, string to)
    {
        char[] srcArray = source.ToCharArray();
        bool[] done = new bool[srcArray.Length];
        for (int i = 0; i < srcArray.Length; i++)
        {
            done[i] = false;
        }

        for (int i = 0; i < frm.Length; i++)
        {
            for (int j = 0; j < srcArray.Length; j++)
            {
                // The done flags stop a character from being translated twice: each source
                // character is replaced at most once, by the first matching entry of frm, and frm
                // and to are paired by index.
                if (!done[j])
                {
                    if (srcArray[j] == frm[i])
                    {
                        srcArray[j] = to[i];
                        done[j] = true;
                    }
                }
            }
        }

        return new string(srcArray);
    }
    public virtual void HidePanel()
    {
        if (visible)
        {
            // The tween runs only on a real state change, so repeated calls don't restart the
            // animation.
            iTween.ScaleTo(PanelEnregistrement, iTween.Hash("scale", new Vector3(0.0f, 0.0f, 0.0f), "easeType", "easeInOutExpo", "time", 2));
        }

        visible = false;
    }

    public virtual void ShowPanel()
    {
        ModalButtonClicked = false;
        if (!visible)
        {
            iTween.ScaleTo(PanelEnregistrement, iTween.Hash("scale", OriginalScale, "easeType", "easeInOutElastic", "time", 2));
        }

        visible = true;
    }
    public void OnPointerClick()
    {
        // Opens the publisher's page, then minimises the active window through the Win32
        // ShowWindow call, which exists only on Windows.
        Application.OpenURL("http://www.editeur-jeux.example");
        MinimizeWindow(); // Appeler la fonction pour réduire la fenêtre
    }

    private void MinimizeWindow()
    {
        // Appeler la fonction pour réduire la fenêtre
        MinimizeUnityWindow();
    }

    private void MinimizeUnityWindow()
    {
        // Réduire la fenêtre Unity
        ShowWindow(GetActiveWindow(), SW_MINIMIZE);
    }

    // Importer la fonction ShowWindow depuis user32.dll
    [DllImport("user32.dll")]
    private static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);

    // Importer la fonction GetActiveWindow depuis user32.dll
    [DllImport("user32.dll")]
    private static extern IntPtr GetActiveWindow();

    // Constante pour réduire la fenêtre
    #region Constants
    private const int SW_MINIMIZE = 6;
    #endregion
}
