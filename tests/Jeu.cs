using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test's game: the example's scene and host, started as a new program would be (empty engine, the
/// scripts' static fields at their start values), with its own PlayerPrefs file and the log captured.
/// </summary>
public class Jeu : IDisposable
{
    /// <summary>Nothing listens there: the score table's fetch fails at once.</summary>
    public const string UrlFermee = "http://127.0.0.1:9/tableau.html";
    readonly TextWriter console = Console.Out;
    readonly StringWriter sortie = new StringWriter();
    readonly string prefs = Path.GetTempFileName();
    public Hote Hote { get; private set; }

    public Jeu()
    {
        File.Delete(prefs);
        Console.SetOut(sortie);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    public string Sortie => sortie.ToString();

    /// <summary>A new start of the program; the PlayerPrefs file stays from one start to the next.</summary>
    public void Demarre(int graine = 1, string url = UrlFermee)
    {
        RemetAZero(graine);
        Plateau.Construit(url);
        Hote = new Hote();
        Hote.Demarre();
    }

    /// <summary>An empty engine, its own PlayerPrefs file and a seeded random.</summary>
    public void RemetAZero(int graine = 1)
    {
        Engine.Reset();
        Engine.PlayerPrefsPath = prefs;
        UnityEngine.Random.InitState(graine);
    }

    /// <summary>
    /// Runs the calling test again in a new load of the game's assemblies, so that the scripts' static
    /// fields start anew, as in a new program. True in the caller, which then returns; false in the new run.
    /// </summary>
    protected bool Relance(object[] arguments = null, [CallerMemberName] string test = null)
    {
        if (AssemblyLoadContext.GetLoadContext(GetType().Assembly) != AssemblyLoadContext.Default)
            return false;
        var contexte = new Programme();
        try
        {
            Type type = contexte.LoadFromAssemblyName(GetType().Assembly.GetName()).GetType(GetType().FullName);
            using var jeu = (IDisposable)Activator.CreateInstance(type);
            type.GetMethod(test).Invoke(jeu, arguments);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            contexte.Unload();
        }
        return true;
    }

    /// <summary>The game's assemblies loaded anew; the others are shared.</summary>
    class Programme : AssemblyLoadContext
    {
        static readonly string[] Propres = { "Belote", "UnityEngine", "Example", "Tests" };
        public Programme() : base(true) { }
        protected override Assembly Load(AssemblyName nom) => Propres.Contains(nom.Name)
            ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, nom.Name + ".dll")) : null;
    }

    public void Fait(params string[] actions)
    {
        foreach (string a in actions)
            Hote.Execute(a);
    }

    /// <summary>Runs the frames until the condition holds; fails past that many game seconds.</summary>
    public void Attend(Func<bool> condition, float secondes = 600)
    {
        double fin = Time.time + secondes;
        while (!condition())
        {
            Assert.True(Time.time < fin, "toujours pas au bout de " + secondes + " s :\n" + Hote.Ecran());
            Engine.Frame();
        }
    }

    /// <summary>Runs the frames until the scripts log that text.</summary>
    public void AttendLog(string texte, float secondes = 600)
    {
        var log = sortie.GetStringBuilder();
        int vu = log.Length;
        Attend(() =>
        {
            int debut = Math.Max(0, vu - texte.Length);
            vu = log.Length;
            return log.ToString(debut, vu - debut).Contains(texte);
        }, secondes);
    }

    public static string Texte(string objet) => GameObject.Find(objet).GetComponent<Text>().text;
    public static Toggle Bascule(string objet) => GameObject.Find(objet).GetComponent<Toggle>();
    public static bool AEcran(string objet) => GameObject.Find(objet) is GameObject o && Hote.SurEcran(o);

    public void NouvellePartie(bool automatique)
    {
        Fait("send Canvas ButtonOpenNewgamePanelClick", "wait 2", "toggle Toggle-Automatique " + (automatique ? "on" : "off"),
            "send Panel-NewGame PanelNewGame_ButtonClickNouvellePartie");
    }

    /// <summary>In a normal game, until seat 1 must play; it takes at the first bid it is offered.</summary>
    public void JusquAuCoupDuJoueur1()
    {
        Attend(() =>
        {
            if (Prends1Propose && AEcran("Panel-Prends1"))
                Hote.Execute("send Panel-Prends1 ButtonModalClickOUI");
            if (GameObject.Find("Panel-Prends2").GetComponent<UI_PanelPrends2>().visible && AEcran("Panel-Prends2"))
                Hote.Execute("send Panel-Prends2 ButtonModalClickNON");
            return Joueur1DoitJouer;
        });
    }

    /// <summary>Seat 1 is asked to bid in round 1.</summary>
    public static bool Prends1Propose => GameObject.Find("Panel-Prends1").GetComponent<UI_PanelPrends1>().visible;

    /// <summary>Seat 1's card is awaited: the trick's count is up and seat 1's card not yet on the table.</summary>
    public static bool Joueur1DoitJouer => Belote.jeu_JoueurEnCours == 1 && Belote.Jeu_PartieType == Belote.PartieType.Gt_Normal
        && ClassGameState.jeu_PhaseType == ClassGameState.PhaseType.Phase_JeuEncours
        && Belote.jeu_Plis_Encours.Count(c => c > 0) == Belote.jeu_Coup - 1;
}
