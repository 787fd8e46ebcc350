/*
 * Each test plays one job of the game from start to finish. It starts the example's scene through
 * Jeu, drives it with typed host actions such as send, toggle, type, card, wait, scroll, hover and
 * quit, and runs frames with Attend or AttendLog until a condition or a log text shows up. It then
 * checks screen texts, toggles, Belote's and ClassGameState's static fields and the captured
 * console output. Every test opens with Relance, so its body runs again in a fresh load of the
 * game's assemblies with static fields at their start values, while the outer call just returns.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, through the example's scene and typed actions.</summary>
public class Jobs : Jeu
{
    /// <summary>A deal where seat 1 is offered the card in round 1, then holds a card it may not play.</summary>
    const int GraineNormale = 3;

    [Fact]
    public void J1_Demarrage_options_cartes_et_attente()
    {
        if (Relance()) return;
        // The reset comes first so that PlayerPrefs points at this test's file; Save then writes
        // the options there, and the reset inside Demarre keeps that file.
        RemetAZero();
        PlayerPrefs.SetInt("jeu_Speed", 3);
        PlayerPrefs.SetInt("PanelOptions_SetOnLoadToggleValuejeu_Son", 0);
        // -1 is the value that Toggle-rotationH sets, as J7 shows.
        PlayerPrefs.SetInt("jeu_SensRotation", -1);
        PlayerPrefs.Save();
        Demarre();
        Assert.True(Bascule("ToggleVitesse3").isOn && Bascule("Toggle-SonOff").isOn && Bascule("Toggle-rotationH").isOn);
        // Speed 3 shows as a Time.timeScale of 3, and sound off shows as AudioListener.pause.
        Assert.Equal((3f, true), (Time.timeScale, AudioListener.pause));
        // Every card from C-1 to C-32 must exist, its Carte3DObjet must return the number in its
        // own name, and its face must have a renderer.
        for (int n = 1; n <= 32; n++)
        {
            Assert.Equal(n, GameObject.Find("C-" + n + "/Carte3DSolrenia").GetComponent<Carte3DObjet>().RenvoieValeurCarte());
            Assert.NotNull(GameObject.Find("C-" + n + "/Carte3DSolrenia/Carte3Dface").GetComponent<Carte3DfaceScript>().rend);
        }
        Assert.Equal("En attente de preneur", Texte("TextInfo"));
    }

    [Fact]
    public void J2_Partie_automatique_jusqu_au_bout()
    {
        if (Relance()) return;
        Demarre();
        NouvellePartie(automatique: true);
        AttendLog("Le preneur est le joueur");
        // TextInfo is expected to hold the bid summary one frame after the taker's log line; both
        // scores are still 0 in a game of 500.
        Engine.Frame();
        Assert.Matches("Preneur  : .*\n Atout : .*\n Partie en : 500\n Score  : NOUS : 0 EUX : 0", Texte("TextInfo"));
        // A whole game gets 5000 game seconds instead of Attend's default 600.
        AttendLog("Phase Fin de la partie", 5000);
        Assert.Matches("Partie finie nous avons (gagné|perdu)", Texte("TexteScoreFinMene"));
        // TexteNous gains one line per finished deal, so 5 "Score final" lines in the log must
        // match 5 newlines in TexteNous.
        int donnes = Regex.Matches(Sortie, "Score final").Count;
        Assert.Equal(donnes, Texte("TexteNous").Count(c => c == '\n'));
        // Coroutine.Step catches exceptions and logs them instead of throwing, so the log is the
        // only place a failure inside a coroutine would appear.
        Assert.DoesNotContain("Exception", Sortie);
    }

    [Fact]
    public void J3_Partie_normale_prise_carte_refusee_puis_jouee()
    {
        if (Relance()) return;
        Demarre(GraineNormale);
        NouvellePartie(automatique: false);
        Attend(() => Prends1Propose);
        Fait("wait 2", "send Panel-Prends1 ButtonModalClickOUI", "wait 1");
        Assert.Equal(1, Belote.jeu_Preneur);
        bool refusee = false;
        // Each pass of the loop plays one trick, so the loop ends when seat 1's hand is empty.
        while (Belote.Joueur_Main1.Count > 0)
        {
            Attend(() => Joueur1DoitJouer);
            var main = Belote.Joueur_Main1;
            // Testjoueur gives "" for a card seat 1 may play and a refusal message otherwise; the
            // -1 default means no card of the hand is forbidden.
            int interdite = Enumerable.Range(0, main.Count).FirstOrDefault(i => Belote.Testjoueur(1, i) != "", -1);
            // Only the first forbidden card met is tried: its message must be shown, the card
            // stays in hand, and 4 seconds later the message is cleared.
            if (interdite >= 0 && !refusee)
            {
                int carte = main[interdite];
                Fait("card " + carte);
                Assert.Equal(Belote.Testjoueur(1, interdite), Texte("TextMessagePourJoueur"));
                Assert.Contains(carte, Belote.Joueur_Main1);
                Fait("wait 4");
                Assert.Equal("", Texte("TextMessagePourJoueur"));
                refusee = true;
            }
            int jouee = main[Enumerable.Range(0, main.Count).First(i => Belote.Testjoueur(1, i) == "")];
            Fait("card " + jouee, "wait 1");
            Assert.DoesNotContain(jouee, Belote.Joueur_Main1);
        }
        // The seed must have offered a forbidden card at some trick.
        Assert.True(refusee);
        AttendLog("Score final");
        Assert.DoesNotContain("Exception", Sortie);
    }

    [Theory]
    [InlineData("ButtonModalClickPique", 1, 3)]
    [InlineData("ButtonModalClickNON", 0, 0)]
    public void J3_Second_tour_la_couleur_nommee_devient_l_atout(string bouton, int preneur, int atout)
    {
        if (Relance(new object[] { bouton, preneur, atout })) return;
        Demarre();
        Belote.jeu_CarteProposee = 13;   // Valet de coeur
        // Starts seat 1's round-2 bid prompt by name with the argument 2, without a deal being
        // played; the stub runs it at once to its first yield.
        GameObject.Find("SceneJeu").GetComponent<Game_Principale>().StartCoroutine("GameProposePriseJoueur1", 2);
        Fait("wait 2");
        Assert.True(AEcran("Panel-Prends2"));
        Fait("send Panel-Prends2 " + bouton, "wait 2");
        // With Pique, seat 1 becomes the taker with trump 3; with NON, taker and trump stay at 0.
        Assert.Equal((preneur, atout), (Belote.jeu_Preneur, Belote.jeu_CoulAtout));
        Assert.False(AEcran("Panel-Prends2"));
    }

    [Fact]
    public void J4_Panneau_des_scores()
    {
        if (Relance()) return;
        Demarre();
        // The same button opens the score panel and, on a second click, closes it.
        Fait("send Canvas ButtonOpenScorePanelClick", "wait 2");
        Assert.True(AEcran("Panel-Score"));
        Fait("send Canvas ButtonOpenScorePanelClick", "wait 2");
        Assert.False(AEcran("Panel-Score"));
        NouvellePartie(automatique: true);
        // After a deal's score, the panel comes up by itself within a second, with TexteNous
        // filled.
        AttendLog("Score final");
        Fait("wait 1");
        Assert.True(AEcran("Panel-Score"));
        Assert.NotEqual("", Texte("TexteNous"));
        Fait("send Panel-Score ButtonModalClickContinuer", "wait 2");
        Assert.False(AEcran("Panel-Score"));
        // Starting a new game empties both score columns.
        NouvellePartie(automatique: true);
        AttendLog("Jeu en mode nouvelle partie");
        Assert.Equal(("", ""), (Texte("TexteNous"), Texte("TexteEux")));
    }

    [Fact]
    public void J5_Options_appliquees_gardees_et_rechargees()
    {
        if (Relance()) return;
        Demarre();
        // The options take effect as soon as they are toggled, before Appliquer: speed 3, sound
        // paused, shuffle on each deal, and no score at a deal's end.
        Fait("send Canvas ButtonOptionGameClick", "wait 2", "toggle ToggleVitesse3 on", "toggle ToggleMelangeChaqueDonneYes on",
            "toggle Toggle-SonOff on", "toggle Toggle-ScoreOff on");
        Assert.Equal((3f, true, true, false), (Time.timeScale, AudioListener.pause, Belote.jeu_MelangeAchaqueDonne, Belote.jeu_MontreScoreFindeMene));
        Fait("send Panel-Options PanelOptions_ButtonClickAppliquer", "wait 2");
        Assert.False(AEcran("Panel-Options"));
        // Quit followed by Demarre is a restart that uses the same PlayerPrefs file; the toggles
        // and the time scale must come back from it.
        Fait("quit");
        Demarre();
        Assert.True(Bascule("ToggleVitesse3").isOn && Bascule("ToggleMelangeChaqueDonneYes").isOn && Bascule("Toggle-SonOff").isOn && Bascule("Toggle-ScoreOff").isOn);
        Assert.Equal((3f, true), (Time.timeScale, AudioListener.pause));
    }

    [Fact]
    public void J6_Enregistrement_refuse_et_partie_en_500_seulement()
    {
        if (Relance()) return;
        Demarre();
        Fait("send Canvas ButtonOpenPanelEnregistrementGameClick", "wait 2", "type InputField-Nom Frédéric Chopin", "type InputField-Code 12AB",
            "send Panel-Enregistrement ButtonModalClickEnregistrement");
        Assert.Equal("Mauvais code ou mauvais nom ! ", Texte("TextEnregReussi"));
        // The typed name comes back in capitals with its accents removed.
        Assert.Equal("FREDERIC CHOPIN", GameObject.Find("InputField-Nom").GetComponent<InputField>().text);
        // Without a registration, the host refuses a greyed 1000-point toggle, 500 points stays
        // on, and every longer kind of game is not interactable.
        Fait("send Canvas ButtonOpenNewgamePanelClick", "wait 2", "toggle Toggle-1000Pts on");
        Assert.Contains("refusé : Toggle-1000Pts est grisé", Sortie);
        Assert.True(Bascule("Toggle-500Pts").isOn && AEcran("TextOrder"));
        Assert.All(new[] { "1000Pts", "1500Pts", "2000Pts", "5000Pts", "12Donnes" }, p => Assert.False(Bascule("Toggle-" + p).interactable));
    }

    [Fact]
    public void J7_Sens_de_rotation_libre_hors_partie_seulement()
    {
        if (Relance()) return;
        Demarre();
        // Outside a game, the rotation toggle applies at once; Toggle-rotationH gives -1.
        Fait("send Canvas ButtonOpenNewgamePanelClick", "wait 2", "toggle Toggle-rotationH on");
        Assert.Equal(-1, Belote.jeu_SensRotation);
        // During a running game, toggling rotationH changes nothing: rotationAH stays on and the
        // direction stays 1.
        Fait("toggle Toggle-rotationAH on", "toggle Toggle-Automatique on", "send Panel-NewGame PanelNewGame_ButtonClickNouvellePartie", "wait 5",
            "send Canvas ButtonOpenNewgamePanelClick", "wait 2", "toggle Toggle-rotationH on");
        Assert.True(Bascule("Toggle-rotationAH").isOn);
        Assert.Equal(1, Belote.jeu_SensRotation);
        Fait("send Panel-NewGame PanelNewGame_ButtonClickNouvellePartie");
        AttendLog("Phase Fin de la partie", 5000);
        Fait("send Canvas ButtonOpenNewgamePanelClick", "wait 2", "toggle Toggle-rotationH on");
        Assert.True(Bascule("Toggle-rotationH").isOn);
        // Only the log written after this point is searched, so an earlier "Sens horaire" cannot
        // satisfy the check.
        int fin = Sortie.Length;
        Fait("send Panel-NewGame PanelNewGame_ButtonClickNouvellePartie");
        AttendLog("Jeu en mode nouvelle partie");
        Assert.Contains("Sens horaire", Sortie.Substring(fin));
    }

    [Fact]
    public void J8_Nouvelle_partie_pendant_les_encheres()
    {
        if (Relance()) return;
        Demarre(GraineNormale);
        NouvellePartie(automatique: false);
        Attend(() => Prends1Propose);
        // A new game is started while seat 1's bid prompt is open; the old game is interrupted and
        // the prompt hidden.
        NouvellePartie(automatique: false);
        Fait("wait 2");
        Assert.Contains("Partie interrompue par joueur", Sortie);
        Assert.False(AEcran("Panel-Prends1"));
        // The first deal must be announced within 15 game seconds, and play must then reach seat
        // 1's turn.
        AttendLog("Nouvelle donne ! Numéro 1", 15);
        JusquAuCoupDuJoueur1();
    }

    /// <summary>Stopped in a trick, a new deal or a deal's end, the old game's coroutines leave before the new one begins.</summary>
    [Theory]
    [InlineData("Phase jeu en Cours")]
    [InlineData("Phase Nouvelle mène")]
    [InlineData("Phase Fin de la Mene")]
    [InlineData("Score final")]
    public void J8_Nouvelle_partie_n_est_pas_troublee_par_l_ancienne(string moment)
    {
        if (Relance(new object[] { moment })) return;
        Demarre();
        NouvellePartie(automatique: true);
        // The panel is opened beforehand, so the restart click falls right at the logged moment.
        Fait("send Canvas ButtonOpenNewgamePanelClick", "wait 2");
        AttendLog(moment);
        Fait("send Panel-NewGame PanelNewGame_ButtonClickNouvellePartie");
        AttendLog("Jeu en mode nouvelle partie");
        // The counts below cover only the new game's first deal.
        int debut = Sortie.Length;
        AttendLog("Score final");
        string donne = Sortie.Substring(debut);
        // Each deal that nobody takes is followed by another, so 2 "Personne n'a pris" need 3
        // "Nouvelle donne"; lines from the old game's coroutines would break these counts.
        Assert.Equal(1 + Regex.Matches(donne, "Personne n'a pris").Count, Regex.Matches(donne, "Nouvelle donne").Count);
        // A deal has exactly 8 trick announcements.
        Assert.Equal(8, Regex.Matches(donne, "Tour numéro . sur 8").Count);
        Assert.DoesNotContain("Exception", Sortie);
    }

    [Fact]
    public void J9_Quitter_garde_les_options()
    {
        if (Relance()) return;
        Demarre();
        Fait("send Canvas ButtonQuitGameClick");
        Assert.True(Engine.QuitRequested);
        Assert.Contains("Application ending and saved after", Sortie);
        RemetAZero();
        // With a default of 0, the value 2 can only come from the file saved on quit.
        Assert.Equal(2, PlayerPrefs.GetInt("jeu_Speed", 0));
    }

    [Fact]
    public void J10_Tableau_des_scores_en_ligne()
    {
        if (Relance()) return;
        // Port 0 lets the system choose a free port; the listener stops at once so HttpListener
        // can take that port.
        var libre = new TcpListener(IPAddress.Loopback, 0);
        libre.Start();
        int port = ((IPEndPoint)libre.LocalEndpoint).Port;
        libre.Stop();
        using var serveur = new HttpListener();
        serveur.Prefixes.Add("http://127.0.0.1:" + port + "/");
        serveur.Start();
        // Answers a single request with a two-row table.
        Task.Run(() =>
        {
            var contexte = serveur.GetContext();
            byte[] page = Encoding.UTF8.GetBytes("<table>\n<tr><td>Nom</td><td>Points</td></tr>\n<tr><td>Alexandre-Dumas</td><td>1200</td></tr>\n</table>");
            contexte.Response.OutputStream.Write(page);
            contexte.Response.Close();
        });
        // The stub's UnityWebRequest does the GET inside SendWebRequest, so the yielded operation
        // is already done and one frame resumes the fetch.
        Demarre(url: "http://127.0.0.1:" + port + "/tableau.html");
        Engine.Frame();
        // Each cell is cut or padded to 10 characters, followed by a tab, or by a newline for the
        // last cell: "Alexandre-Dumas" becomes "Alexandre-", and "1200" gets six spaces.
        Assert.Contains("Nom       \tPoints    \n", Texte("TextTableauScores"));
        Assert.Contains("Alexandre-\t1200      \n", Texte("TextTableauScores"));
    }

    [Fact]
    public void J10_Tableau_injoignable_ecrit_l_erreur()
    {
        if (Relance()) return;
        Demarre();
        Engine.Frame();
        // Nothing listens on UrlFermee, so the table stays empty and the error is logged.
        Assert.Equal("", Texte("TextTableauScores"));
        Assert.Contains("Erreur lors de la récupération du fichier HTML : ", Sortie);
    }

    [Fact]
    public void J11_Molette_zoome_la_camera_dans_ses_bornes()
    {
        if (Relance()) return;
        Demarre();
        Fait("wait 1", "scroll 0.5");
        // After scroll 0.5 the camera's z is 1.50, and scroll 20 leaves it there, so 1.50 is a
        // bound; scroll -1 then takes z to -8.50.
        Assert.Contains("caméra : (0.34, 2.94, 1.50)", Hote.Ecran());
        Fait("scroll 20");
        Assert.Contains("caméra : (0.34, 2.94, 1.50)", Hote.Ecran());
        Fait("scroll -1");
        Assert.Contains("caméra : (0.34, 2.94, -8.50)", Hote.Ecran());
    }

    [Fact]
    public void J12_Survol_du_texte_et_d_une_carte_jouable()
    {
        if (Relance()) return;
        Demarre(GraineNormale);
        // Hovering over a text shows the text cursor, and a bare hover goes back to the system
        // cursor.
        Fait("hover TextTableauScores");
        Assert.Contains("curseur : CurseurTexte", Hote.Ecran());
        Fait("hover");
        Assert.Contains("curseur : système", Hote.Ecran());
        NouvellePartie(automatique: false);
        JusquAuCoupDuJoueur1();
        // Testjoueur takes a hand index, hence IndexOf; the chosen card is the first playable one.
        int carte = Belote.Joueur_Main1.First(c => Belote.Testjoueur(1, Belote.Joueur_Main1.IndexOf(c)) == "");
        Fait("card " + carte);
        // The card action logs the pointer entering the card, which is highlighted with the card
        // cursor, and leaving it, which makes it normal again.
        Assert.Contains("sur C-" + carte + " : surlignée, curseur CurseurCarte\n", Sortie);
        Assert.Contains("hors de C-" + carte + " : normale, curseur système\n", Sortie);
    }

    [Fact]
    public void J13_Lien_de_l_editeur()
    {
        if (Relance()) return;
        Demarre();
        // A click on the registration panel is refused while the panel is hidden; once it is
        // shown, the click opens the publisher's address, which is the last line logged.
        Fait("wait 1", "send Panel-Enregistrement OnPointerClick");
        Assert.Contains("refusé : Panel-Enregistrement n'est pas à l'écran", Sortie);
        Fait("send Canvas ButtonOpenPanelEnregistrementGameClick", "wait 2", "send Panel-Enregistrement OnPointerClick");
        Assert.EndsWith("Application.OpenURL: http://www.editeur-jeux.example\n", Sortie);
        Assert.DoesNotContain("Exception", Sortie);
    }
}
