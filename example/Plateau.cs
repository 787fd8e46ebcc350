/*
 * Builds the game scene in code before any frame runs. It creates a root object holding
 * Game_Principale, the camera, position markers for the table, the rack and four players, hidden
 * text meshes, the UI canvas with its panels, and the card prefab. Objects are named and parented
 * so that lookups by name or path find them, and script fields are wired by direct assignment.
 * Toggles are grouped, and each one sends its named handler message to its panel when it turns on.
 * The prefab is registered as a resource, which takes it out of the scene until it is
 * instantiated.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects the game's scene holds (names as the scripts look them up, public fields wired,
/// toggle groups and their handlers), and registers the card prefab as Resources "Prefab/CartePrefab".
/// The art is missing: textures, clips and meshes are blank placeholders.
/// </summary>
public static class Plateau
{
    /// <summary>
    /// A null urlScores leaves the fetcher's url field untouched by this code.
    /// </summary>
    public static void Construit(string urlScores = null)
    {
        // The GameObject constructor adds each listed component, so the root holds the game's main
        // script.
        new GameObject("SceneJeu", typeof(Game_Principale));
        var camera = new GameObject("Main Camera", typeof(CameraScript), typeof(Animator));
        camera.transform.position = new Vector3(0.34f, 6f, -9f);

        Objet("Table", 0, 0, 0);
        Objet("Chevalet", 0, 1.5f, -2.5f).transform.eulerAngles = new Vector3(60, 0, 0);
        // Row j - 1 is the unit direction (x, z) for player j. Player 1, at (0, -1), gets its
        // position at (0, 0.1, -4) and its arrival at (0, 0.1, -1).
        float[,] places = { { 0, -1 }, { 1, 0 }, { 0, 1 }, { -1, 0 } };   // sud, droite, partenaire, gauche
        for (int j = 1; j <= 4; j++)
        {
            float x = places[j - 1, 0], z = places[j - 1, 1];
            Objet("P" + j + "Position", 4 * x, 0.1f, 4 * z);
            Objet("P" + j + "Arrivee", x, 0.1f, z).AddComponent<PArriveeScript>();
            // Player 1 has no storage point. Players 2 to 4 get one six units out; player 2 gets
            // (6, 0.1, 0).
            if (j > 1)
                Objet("P" + j + "PositionStockage", 6 * x, 0.1f, 6 * z);
        }
        string[] textes = { "TexPasse", "TexPrends", "TexBelote", "TexReBelote" };
        for (int i = 0; i < textes.Length; i++)
            Objet(textes[i], i - 1.5f, 4, 6).AddComponent<MeshRenderer>().enabled = false;

        Canvas(urlScores);
        // RegisterResource removes the prefab from the scene roots, so Find and the frames never
        // see the original.
        Engine.RegisterResource("Prefab/CartePrefab", CartePrefab());
    }

    static GameObject Objet(string nom, float x, float y, float z)
    {
        var o = new GameObject(nom);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// The card is a child of the prefab root, which is why cards are looked up by a path ending in
    /// "/Carte3DSolrenia".
    /// </summary>
    static GameObject CartePrefab()
    {
        var prefab = new GameObject("CartePrefab");
        var carte = new GameObject("Carte3DSolrenia", typeof(Carte3DObjet), typeof(MeshRenderer), typeof(AudioSource), typeof(Animator));
        carte.transform.SetParent(prefab.transform);
        var script = carte.GetComponent<Carte3DObjet>();
        script.SonPoseCarte = new AudioClip { name = "SonPoseCarte" };
        script.SonDistCarte = new AudioClip { name = "SonDistCarte" };
        script.SonRamasseCarte = new AudioClip { name = "SonRamasseCarte" };
        script.cursorTexture = new Texture2D(32, 32) { name = "CurseurCarte" };
        new GameObject("Carte3Dface", typeof(Carte3DfaceScript), typeof(MeshRenderer)).transform.SetParent(carte.transform);
        return prefab;
    }

    static void Canvas(string urlScores)
    {
        var canvas = Ui("Canvas", null);
        var info = Ui("TextInfo", canvas).AddComponent<Text>();
        var message = Ui("TextMessagePourJoueur", canvas).AddComponent<Text>();
        Ui("Button-Enregistrement", canvas);
        var scores = Ui("TextTableauScores", canvas);
        // The Text is added to the same object and handed to the fetcher as its output.
        scores.AddComponent<HTMLTableFetcher>().tableText = scores.AddComponent<Text>();
        if (urlScores != null)
            scores.GetComponent<HTMLTableFetcher>().url = urlScores;
        scores.AddComponent<UI_TextMouseHoverDetection>().cursorTexture = new Texture2D(32, 32) { name = "CurseurTexte" };

        var nouvelle = Ui("Panel-NewGame", canvas, typeof(UI_PanelNewGame));
        // The automatic toggle has no group and no handler.
        Toggle(nouvelle, "Toggle-Automatique", null, false, null);
        // Several ToggleGroups sit on the same panel object. A toggle joins one only through its
        // group field, so the rotation and points choices stay separate.
        var rotation = nouvelle.AddComponent<ToggleGroup>();
        Toggle(nouvelle, "Toggle-rotationH", rotation, false, "PanelNewGame_ToggleSensDeRotationEnHoraire");
        Toggle(nouvelle, "Toggle-rotationAH", rotation, true, "PanelNewGame_ToggleSensDeRotationEnAntiHoraire");
        var points = nouvelle.AddComponent<ToggleGroup>();
        foreach (string p in new[] { "500Pts", "1000Pts", "1500Pts", "2000Pts", "5000Pts", "12Donnes" })
            Toggle(nouvelle, "Toggle-" + p, points, p == "500Pts", null);
        Ui("TextOrder", nouvelle).AddComponent<Text>().text = "Enregistrez le jeu pour jouer les autres parties";

        var options = Ui("Panel-Options", canvas, typeof(UI_PanelOptions));
        var vitesse = options.AddComponent<ToggleGroup>();
        for (int v = 1; v <= 3; v++)
            Toggle(options, "ToggleVitesse" + v, vitesse, v == 2, "PanelOptions_ToggleSetSpeed" + v);
        // Paire builds each handler name from a suffix: Yes sends
        // PanelOptions_ToggleMelangeChaqueDonneYes. Here No starts on.
        Paire(options, "ToggleMelangeChaqueDonneYes", "ToggleMelangeChaqueDonneNo", false, "PanelOptions_ToggleMelangeChaqueDonne", "Yes", "No");
        Paire(options, "Toggle-SonOn", "Toggle-SonOff", true, "PanelOptions_ToggleSon", "On", "Off");
        Paire(options, "Toggle-ScoreOn", "Toggle-ScoreOff", true, "PanelOptions_ToggleScore", "On", "Off");

        var score = Ui("Panel-Score", canvas).AddComponent<UI_PanelScore>();
        score.ScoreScrollRectNous = Ui("ScrollRect-Nous", score.gameObject).AddComponent<ScrollRect>();
        // Each score text is a child of its scroll rect.
        score.ZoneTexteNous = Ui("TexteNous", score.ScoreScrollRectNous.gameObject).AddComponent<Text>();
        score.ScoreScrollRectEux = Ui("ScrollRect-Eux", score.gameObject).AddComponent<ScrollRect>();
        score.ZoneTexteEux = Ui("TexteEux", score.ScoreScrollRectEux.gameObject).AddComponent<Text>();
        score.TexteScoreFinMene = Ui("TexteScoreFinMene", score.gameObject, typeof(Text));

        var enregistrement = Ui("Panel-Enregistrement", canvas, typeof(UI_PanelEnregistrement));
        Ui("TextEnregReussi", enregistrement, typeof(Text));
        Ui("InputField-Nom", enregistrement, typeof(InputField));
        Ui("InputField-Code", enregistrement, typeof(InputField));

        Ui("Panel-Prends1", canvas, typeof(UI_PanelPrends1));
        Ui("Panel-Prends2", canvas, typeof(UI_PanelPrends2));

        var ui = canvas.AddComponent<UI_Interface>();
        ui.TextInfo = info;
        ui.TextMessagePourJoueur = message;
    }

    static GameObject Ui(string nom, GameObject parent, params Type[] composants)
    {
        // Passing typeof(RectTransform) makes the object a UI object, which is how Hote.Ecran
        // tells UI objects apart.
        var o = new GameObject(nom, typeof(RectTransform));
        if (parent != null)
            o.transform.SetParent(parent.transform);
        foreach (Type t in composants)
            o.AddComponent(t);
        return o;
    }

    /// <summary>A toggle whose handler, a method of its panel, runs when it turns on.</summary>
    static void Toggle(GameObject panel, string nom, ToggleGroup groupe, bool allume, string handler)
    {
        var t = Ui(nom, panel).AddComponent<Toggle>();
        t.group = groupe;
        // isOn is set before the listener exists, so the starting state calls no handler.
        t.isOn = allume;
        if (handler != null)
            t.onValueChanged.AddListener(on => { if (on) panel.SendMessage(handler); });
    }

    static void Paire(GameObject panel, string oui, string non, bool ouiAllume, string handler, string suffixeOui, string suffixeNon)
    {
        // Each pair gets its own group, so the two toggles switch each other off.
        var groupe = panel.AddComponent<ToggleGroup>();
        Toggle(panel, oui, groupe, ouiAllume, handler + suffixeOui);
        Toggle(panel, non, groupe, !ouiAllume, handler + suffixeNon);
    }
}
