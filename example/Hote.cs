/*
 * Drives the built scene from typed text lines. Demarre runs the first frame and then tells the
 * camera its intro has ended. Execute splits each line into an action word, an object name and the
 * rest, acts on the scene through Find, SendMessage or UI components, and then advances one Engine
 * frame. Actions reach only objects that are active and not scaled to zero; any other target
 * prints a refusal in French. The survole field carries the hovered object from one hover action
 * to the next, so its exit handlers run before the next object's enter handlers.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part: starts the frames on the built scene and passes a user's typed actions to the
/// scripts, one a line (see README.md). Every action but wait, screen and quit is followed by one frame.
/// </summary>
public class Hote
{
    /// <summary>
    /// The object the last hover action entered, or null. The next hover sends it pointer-exit
    /// first.
    /// </summary>
    GameObject survole;

    /// <summary>The first frame runs every Start; then the camera's intro animation (missing art) ends.</summary>
    public void Demarre()
    {
        // Start methods run only inside a frame, so the camera gets CameraAnimEnds after its
        // script has started.
        Engine.Frame();
        GameObject.Find("Main Camera").SendMessage("CameraAnimEnds");
    }

    /// <summary>Runs one typed action; false once the application has quit.</summary>
    public bool Execute(string ligne)
    {
        // The line splits into at most three words, so the third keeps its spaces: "send Table Foo
        // 3" gives send, Table and "Foo 3". A blank line does nothing and runs no frame.
        string[] mots = ligne.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (mots.Length == 0)
            return !Engine.QuitRequested;
        string nom = mots.Length > 1 ? mots[1] : null;
        switch (mots[0])
        {
            // When a case's when clause fails, the action falls to default. A send without a
            // method name is therefore reported as an unknown action.
            case "send" when mots.Length >= 3:
                // The rest splits again into a method name and an optional argument, which Valeur
                // turns into an int, a float or plain text.
                string[] methode = mots[2].Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (AEcran(nom) is GameObject cible)
                {
                    if (methode.Length > 1) cible.SendMessage(methode[0], Valeur(methode[1]));
                    else cible.SendMessage(methode[0]);
                }
                break;
            case "toggle" when mots.Length == 3 && (mots[2] == "on" || mots[2] == "off"):
                Toggle t = AEcran(nom)?.GetComponent<Toggle>();
                // A greyed toggle is refused. An object without a Toggle is skipped silently, and
                // a missing object has already been reported by AEcran.
                if (t != null && !t.interactable)
                    Console.WriteLine("refusé : " + nom + " est grisé");
                else if (t != null)
                    t.isOn = mots[2] == "on";
                break;
            case "type" when mots.Length >= 2:
                InputField champ = AEcran(nom)?.GetComponent<InputField>();
                if (champ != null)
                    champ.text = mots.Length > 2 ? mots[2] : "";
                break;
            case "card" when mots.Length == 2:
                Carte(nom);
                break;
            case "scroll" when mots.Length == 2:
                Engine.SetAxis("Mouse ScrollWheel", (float)Convert.ToDouble(Valeur(nom), CultureInfo.InvariantCulture));
                break;
            case "hover":
                // A hover with no name leaves the current object and hovers nothing.
                Survole(nom);
                break;
            case "wait" when mots.Length == 2 && float.TryParse(nom, NumberStyles.Float, CultureInfo.InvariantCulture, out float secondes):
                // A wait runs its own frames through Engine.Run, so it skips the single frame at
                // the end.
                Engine.Run(secondes);
                return !Engine.QuitRequested;
            case "screen":
                Console.Write(Ecran());
                return true;
            case "quit":
                Application.Quit();
                return false;
            default:
                Console.WriteLine("action inconnue : " + ligne);
                return true;
        }
        // Each action that reaches a break costs one frame, and that is when Update and coroutines
        // see its effect.
        Engine.Frame();
        return !Engine.QuitRequested;
    }

    static object Valeur(string texte)
    {
        // Integers are tried first, so "3" stays an int while "2.5" becomes a float.
        if (int.TryParse(texte, NumberStyles.Integer, CultureInfo.InvariantCulture, out int entier)) return entier;
        if (float.TryParse(texte, NumberStyles.Float, CultureInfo.InvariantCulture, out float reel)) return reel;
        return texte;
    }

    /// <summary>Active and not scaled to zero.</summary>
    public static bool SurEcran(GameObject o) =>
        o.activeInHierarchy && o.transform.lossyScale.x != 0 && o.transform.lossyScale.y != 0;

    /// <summary>The object, when it is on screen: active and not scaled to zero.</summary>
    static GameObject AEcran(string nom)
    {
        GameObject o = GameObject.Find(nom);
        if (o != null && SurEcran(o))
            return o;
        Console.WriteLine("refusé : " + nom + " n'est pas à l'écran");
        return null;
    }

    /// <summary>The pointer over the card with the left button released, then off it.</summary>
    void Carte(string numero)
    {
        // Cards are found by a path ending in their child object: numero 7 gives
        // "C-7/Carte3DSolrenia".
        GameObject carte = GameObject.Find("C-" + numero + "/Carte3DSolrenia");
        if (carte == null)
        {
            Console.WriteLine("refusé : pas de carte C-" + numero);
            return;
        }
        // The released button lasts until the end of the next frame. OnMouseOver is sent directly,
        // before that frame, and the frame lets the card's scripts react before OnMouseExit.
        Engine.SetMouseButtonUp(0);
        carte.SendMessage("OnMouseOver");
        Console.WriteLine("sur C-" + numero + " : " + Couleur(carte) + ", curseur " + Curseur());
        Engine.Frame();
        carte.SendMessage("OnMouseExit");
        Console.WriteLine("hors de C-" + numero + " : " + Couleur(carte) + ", curseur " + Curseur());
    }

    /// <summary>
    /// A yellow material colour is reported as highlighted.
    /// </summary>
    static string Couleur(GameObject carte) =>
        carte.GetComponent<Renderer>().material.color == Color.yellow ? "surlignée" : "normale";

    /// <summary>
    /// A null cursor texture means the system cursor.
    /// </summary>
    static string Curseur() => Engine.CursorTexture?.name ?? "système";

    void Survole(string nom)
    {
        // The old object gets exit before the new one gets enter, and each handler receives a
        // fresh event.
        if (survole != null)
            foreach (var h in survole.GetComponents<IPointerExitHandler>())
                h.OnPointerExit(new PointerEventData());
        survole = nom == null ? null : AEcran(nom);
        if (survole != null)
            foreach (var h in survole.GetComponents<IPointerEnterHandler>())
                h.OnPointerEnter(new PointerEventData());
    }

    /// <summary>What the screen shows: the UI on screen, the rack, the cursor and the camera.</summary>
    public static string Ecran()
    {
        var s = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "--- écran à {0:F1} s ---\n", Time.time));
        // Only UI objects (those with a RectTransform) that are on screen are listed, with parents
        // before their children.
        foreach (GameObject o in Engine.SceneObjects().Where(o => o.transform is RectTransform && SurEcran(o)))
        {
            // A Toggle's state replaces any text the object has.
            string etat = o.GetComponent<Text>()?.text ?? o.GetComponent<InputField>()?.text;
            if (o.GetComponent<Toggle>() is Toggle t)
                etat = (t.isOn ? "[x]" : "[ ]") + (t.interactable ? "" : " grisé");
            string indent = new string(' ', 2 * Profondeur(o.transform));
            // Multi-line text is indented under its object: the trailing newline is dropped, and
            // each inner line gets the object's indent plus four spaces.
            s.Append(indent).Append(o.name).Append(etat == null ? "" : " : " + etat.TrimEnd('\n').Replace("\n", "\n" + indent + "    ")).Append('\n');
        }
        s.Append("chevalet : ").Append(string.Join(", ", Belote.Joueur_Main1.Select(c => "C-" + c + " " + Belote.CarteStr(c)))).Append('\n');
        s.Append("curseur : ").Append(Curseur()).Append('\n');
        s.Append("caméra : ").Append(GameObject.Find("Main Camera").transform.position).Append('\n');
        return s.ToString();
    }

    /// <summary>
    /// Counts the parents: a root gives 0 and a child of Canvas gives 1.
    /// </summary>
    static int Profondeur(Transform t) => t.parent == null ? 0 : 1 + Profondeur(t.parent);
}
