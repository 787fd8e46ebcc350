/*
 * Checks the card game's rules by driving the static state of Belote, IA and the game manager,
 * then asserting on what their methods return or leave behind. Each test first writes the fields a
 * method reads, such as trump suit, current trick, hands, collected cards and scores, and then
 * calls that method. Because the state is static and shared, every test sets or clears what it
 * relies on. Cards are built with C so that each suit takes a block of eight numbers. The trick
 * helper Pli sets trump to Coeur in every test that uses it.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The rules the jobs rest on, through the game's own code (Belote, IA, ClassGameState).</summary>
public class Regles : Jeu
{
    const int Carreau = 1, Coeur = 2, Pique = 3, Trefle = 4;
    const int Sept = 1, Huit = 2, Dix = 4, Valet = 5, Dame = 6, Roi = 7, As = 8;
    /// <summary>
    /// Maps a suit and value to a card number from 1 to 32, each suit taking eight numbers in
    /// order: C(Coeur, Valet) = (2 - 1) * 8 + 5 = 13, and C(Trefle, As) = 24 + 8 = 32.
    /// </summary>
    static int C(int couleur, int valeur) => (couleur - 1) * 8 + valeur;

    /// <summary>A trick so far: the card of each seat 1 to 4 (0 not played), the first one led.</summary>
    static void Pli(int entame, params int[] cartes)
    {
        Belote.jeu_CoulAtout = Coeur;
        Belote.jeu_Plis_Encours = cartes;
        // The lead card is read from the leading seat's slot, so that seat must already hold a
        // card unless the trick is empty.
        Belote.jeu_Carte_PremierePosee = cartes[entame - 1];
        // The move number is one more than the count of cards already down: { 0, As, 0, 0 } gives
        // 2, and an empty trick gives 1.
        Belote.jeu_Coup = cartes.Count(c => c > 0) + 1;
    }

    public static IEnumerable<object[]> Coups => new[]
    {
        // hand of seat 1, trick (seat 1..4), card played, verdict
        new object[] { new[] { C(Pique, Sept), C(Coeur, Valet) }, new[] { 0, C(Pique, As), 0, 0 }, C(Coeur, Valet), "Vous devez fournir la couleur demandée" },
        new object[] { new[] { C(Pique, Sept), C(Coeur, Valet) }, new[] { 0, C(Pique, As), 0, 0 }, C(Pique, Sept), "" },
        new object[] { new[] { C(Coeur, Sept), C(Trefle, Roi) }, new[] { 0, C(Pique, As), 0, 0 }, C(Trefle, Roi), "Vous devez couper" },
        new object[] { new[] { C(Coeur, Sept), C(Trefle, Roi) }, new[] { 0, 0, C(Pique, As), C(Pique, Sept) }, C(Trefle, Roi), "" },
        new object[] { new[] { C(Coeur, Valet), C(Coeur, Sept) }, new[] { 0, C(Coeur, Dame), 0, 0 }, C(Coeur, Sept), "Vous devez monter à l'atout" },
        new object[] { new[] { C(Coeur, Valet), C(Coeur, Sept) }, new[] { 0, C(Pique, Sept), C(Pique, Huit), C(Coeur, Dame) }, C(Coeur, Sept), "Vous devez Couper et monter à l'atout" },
        new object[] { new[] { C(Coeur, Huit), C(Coeur, Sept) }, new[] { 0, C(Pique, Sept), C(Pique, Huit), C(Coeur, Dame) }, C(Coeur, Sept), "" },
    };

    [Theory]
    [MemberData(nameof(Coups))]
    public void Testjoueur_fournir_couper_monter(int[] main, int[] pli, int carte, string verdict)
    {
        Belote.Joueur_Main1 = main.ToList();
        // The leading seat is the first non-zero slot plus one: { 0, 0, As, Sept } makes seat 3
        // the leader, and the move number is 3.
        Pli(pli.ToList().FindIndex(c => c > 0) + 1, pli);
        // Testjoueur gets the card's index in the hand, not its number, and the expected empty
        // string means the move is accepted.
        Assert.Equal(verdict, Belote.Testjoueur(1, main.ToList().IndexOf(carte)));
    }

    public static IEnumerable<object[]> Plis => new[]
    {
        // seat 1 leads; the Dix is above the Roi, the As of another suit does not count
        new object[] { new[] { C(Pique, Roi), C(Pique, Dix), C(Trefle, As), C(Pique, Sept) }, 2 },
        new object[] { new[] { C(Pique, Roi), C(Pique, Dix), C(Trefle, As), C(Coeur, Sept) }, 4 },
        new object[] { new[] { C(Pique, Roi), C(Coeur, Valet), C(Trefle, As), C(Coeur, As) }, 2 },
    };

    [Theory]
    [MemberData(nameof(Plis))]
    public void JoueurMaitrePlis_suit_la_couleur_et_l_atout(int[] pli, int maitre)
    {
        Pli(1, pli);
        Assert.Equal(maitre, Belote.JoueurMaitrePlis());
    }

    [Fact]
    public void CompteLesPoints_donne_162_avec_le_dix_de_der()
    {
        Belote.jeu_CoulAtout = Coeur;
        // Numbers 1 to 16 are every Carreau and Coeur card, and 17 to 32 are every Pique and
        // Trefle card.
        Belote.jeu_Cartes_Ramassees_Nous = Enumerable.Range(1, 16).ToList();     // carreau, coeur
        Belote.jeu_Cartes_Ramassees_Eux = Enumerable.Range(17, 16).ToList();     // pique, trèfle
        // Setting the round to 8 makes this the last trick; the expected 10 extra points for Nous
        // rest on that.
        Belote.jeu_TourNum = 8;
        Pli(1, C(Coeur, Sept), C(Pique, Sept), C(Coeur, Valet), C(Trefle, Sept));
        Belote.CompteLesPoints();
        // The two sides' points add up to 102 + 60 = 162.
        Assert.Equal((30 + 62 + 10, 60, 4, 4), (Belote.jeu_MenePointsNous, Belote.jeu_MenePointsEux, Belote.jeu_PlisRealisesNous, Belote.jeu_PlisRealisesEux));
    }

    /// <summary>
    /// Scores and the disputed pot are static and carry over from other tests, so each scoring test
    /// starts from zero.
    /// </summary>
    static void NouveauxScores() => Belote.jeu_PtsGlobalNous = Belote.jeu_PtsGlobalEux = Belote.jeu_PtsEnLitige = 0;

    static void Donne(int preneur, int nous, int eux, int plisNous, int plisEux, int belote)
    {
        Belote.jeu_Preneur = preneur;
        (Belote.jeu_MenePointsNous, Belote.jeu_MenePointsEux) = (nous, eux);
        (Belote.jeu_PlisRealisesNous, Belote.jeu_PlisRealisesEux) = (plisNous, plisEux);
        Belote.jeu_BeloteAnnonceeParJoueurNum = belote;
        // The scoring method reads the taker, points, trick counts and the seat that announced
        // belote, all written just above it.
        Belote.CalculePointsFinauxRealises();
    }

    [Theory]
    [InlineData(1, 100, 62, 5, 3, 0, 100, 62)]      // Nous passent
    [InlineData(1, 70, 92, 3, 5, 0, 0, 162)]        // Nous sont dedans
    [InlineData(3, 162, 0, 8, 0, 0, 252, 0)]        // Nous font capot
    [InlineData(1, 162, 0, 7, 1, 0, 162, 0)]        // presque capot: un pli sans point pour eux
    [InlineData(1, 75, 87, 4, 4, 1, 95, 87)]        // la belote fait passer (75 + 20 > 91) et compte 20
    [InlineData(2, 92, 70, 5, 3, 0, 162, 0)]        // Eux sont dedans
    [InlineData(4, 0, 162, 0, 8, 0, 0, 252)]        // Eux font capot
    [InlineData(2, 162, 0, 8, 0, 0, 252, 0)]        // le preneur Eux sans pli
    public void CalculePointsFinauxRealises_passe_dedans_capot_belote(int preneur, int nous, int eux, int plisNous, int plisEux, int belote, int totalNous, int totalEux)
    {
        NouveauxScores();
        Donne(preneur, nous, eux, plisNous, plisEux, belote);
        Assert.Equal((totalNous, totalEux), (Belote.jeu_PtsGlobalNous, Belote.jeu_PtsGlobalEux));
    }

    [Fact]
    public void CalculePointsFinauxRealises_reporte_le_litige_a_la_donne_suivante()
    {
        NouveauxScores();
        // With an 81 to 81 tie and seat 1 taking, the test expects Eux to get their 81 and Nous'
        // 81 to be held back as disputed points.
        Donne(1, 81, 81, 4, 4, 0);
        Assert.Equal((0, 81, 81), (Belote.jeu_PtsGlobalNous, Belote.jeu_PtsGlobalEux, Belote.jeu_PtsEnLitige));
        Donne(3, 100, 62, 5, 3, 0);
        // The next deal, taken by seat 3, expects Nous to receive 100 + 81 = 181 and Eux 81 + 62 =
        // 143, leaving nothing disputed.
        Assert.Equal((181, 143, 0), (Belote.jeu_PtsGlobalNous, Belote.jeu_PtsGlobalEux, Belote.jeu_PtsEnLitige));
        Assert.Contains("Litige versé à Nous\n", Belote.jeu_ResultatPartieTexte);
    }

    [Fact]
    public void Melange_touche_aussi_la_derniere_carte()
    {
        // Seeding Unity's random generator makes the shuffle the same on every run, so the check
        // on slot 32 is repeatable.
        UnityEngine.Random.InitState(1);
        Belote.CreationDuPaquet();
        Belote.Melange();
        // The pile is read at index 32, so the test expects the last slot to have moved away from
        // card 32 after the shuffle.
        Assert.NotEqual(32, Belote.jeu_Pile[32]);
    }

    [Fact]
    public void La_plus_faible_carte_d_une_couleur_peut_etre_le_valet_d_atout()
    {
        Belote.jeu_CoulAtout = Coeur;
        Assert.Equal(C(Coeur, Valet), Belote.Numero_Carte_DePlusFaibleValeur_Dans_Main(new List<int> { C(Pique, As), C(Coeur, Valet) }, Coeur));
    }

    /// <summary>Seat 4, a defender, chooses its card with this hand in this trick; nothing is collected yet.</summary>
    static int IA4Joue(int[] main, int entame, params int[] pli)
    {
        Belote.jeu_Cartes_Ramassees_Nous.Clear();
        Belote.jeu_Cartes_Ramassees_Eux.Clear();
        // A new five-slot array lets the flag be read by seat number, 1 to 4, with slot 0 unused.
        Belote.jeu_Analyse_JoueurAplusAtout = new bool[5];
        (Belote.jeu_Preneur, Belote.jeu_JoueurEnCours) = (1, 4);
        Belote.Joueur_Main4 = main.ToList();
        Pli(entame, pli);
        return IA.GetCarteAjouer(4);
    }

    [Fact]
    public void IA_en_entame_hors_atout_garde_ses_atouts_connus()
    {
        // With an empty trick, seat 4 leads at move 1, and the test expects the non-trump Pique
        // Sept and no flag raised for seat 4.
        Assert.Equal(C(Pique, Sept), IA4Joue(new[] { C(Pique, Sept), C(Coeur, Huit) }, 4, 0, 0, 0, 0));
        Assert.False(Belote.jeu_Analyse_JoueurAplusAtout[4]);
    }

    [Fact]
    public void IA_quatrieme_ne_donne_pas_sa_carte_maitre_sur_une_coupe_adverse()
    {
        // Seat 1 led Pique and seat 3 trumped with Coeur Sept, so the test expects seat 4 to play
        // the low Pique Huit and keep its As.
        Assert.Equal(C(Pique, Huit), IA4Joue(new[] { C(Pique, As), C(Pique, Huit) }, 1, C(Pique, Roi), C(Pique, Sept), C(Coeur, Sept), 0));
    }

    [Fact]
    public void IA_signale_une_carte_absente_de_la_main()
    {
        Belote.jeu_Coup = 1;
        // This relies on seat 2's hand as earlier tests left it; the test expects 0 and a log line
        // for the missing card.
        Assert.Equal(0, IA.GetCarteAjouer(2));
        Assert.Contains("2 Joue Carte absente de la main de ce joueur : Carte inconnue valeur de C 0 Carte N° 0", Sortie);
    }

    [Fact]
    public void ClassGameState_arrete_n_accepte_que_la_nouvelle_mene()
    {
        if (Relance()) return;
        Demarre();
        foreach (ClassGameState.PhaseType phase in new[] { ClassGameState.PhaseType.Phase_Distribue_5, ClassGameState.PhaseType.Phase_JeuEncours, ClassGameState.PhaseType.Phase_DonneFinie })
        {
            // Each of the three phases is requested, and the state is expected to stay at
            // Phase_Stop after every request.
            Game_Principale.Gm.SetGameState(phase);
            Assert.Equal(ClassGameState.PhaseType.Phase_Stop, Game_Principale.Gm.GetGameState());
        }
        Game_Principale.Gm.SetGameState(ClassGameState.PhaseType.Phase_NouvelleMene);
        AttendLog("Nouvelle donne ! Numéro 1", 5);
        // Only the log written before the first "Phase Nouvelle mène" is checked, so a "Phase
        // Distribue 5" logged there would fail the test.
        Assert.DoesNotContain("Phase Distribue 5", Sortie.Substring(0, Sortie.IndexOf("Phase Nouvelle mène")));
    }
}
