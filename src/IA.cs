 
/*
 * Chooses which card a computer-controlled seat plays in a four-seat card game, reading and
 * updating the shared static state of Belote. GetCarteAjouer is the entry point: it asks
 * ChoixMeilleureCarte for a reasoned choice and falls back to ChoixCarteValideParDefaut when that
 * yields 0 or less. ChoixMeilleureCarte ends by calling AnalyseLesCartespassees, which records
 * inferred trump voids and calls in Belote's per-seat arrays that later decisions read back. Each
 * step's reasoning is gathered into one string and written to the Unity log.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


[Serializable] // Nécessaire pour qu'il puisse apparaître dans l'inspecteur d'Unity
public static class IA
    {
    public static int  CarteChoisie ;
    static IA()
    {
        Debug.Log("Initialisation de Classe IA");
    }

    /// <summary>
    /// A card number of 0 or less means no choice was made. The range and hand checks below only
    /// log, so an out-of-range or absent card is still returned to the caller.
    /// </summary>
    public static int GetCarteAjouer(int Joueur)
    {
        int    Numcarte = ChoixMeilleureCarte(Joueur);

        if (Numcarte <= 0)
        {
            Numcarte = ChoixCarteValideParDefaut(Joueur);
            Debug.Log("GetCarteAjouer avec avec Ai _ A pas trouvé de carte ajouer, choisit cartes valides par defaut ");
        }
        if (Numcarte < 0 || Numcarte > 32)
        {
            Alert("PROBLEME !" + Joueur.ToString() + " Joue Carte N° hors [0..32]: " + Belote.CarteStr(Numcarte), Numcarte);
        }

        if (Belote.PositionDansMainCarteNumero(Joueur, Numcarte) == -1)
        {
            Alert(Joueur.ToString() + " Joue Carte absente de la main de ce joueur : " + Belote.CarteStr(Numcarte) , Numcarte);
        }


        return Numcarte;

    }



    /// <summary>
    /// Scans the whole hand in order and keeps the last card for which Belote.Testjoueur returns an
    /// empty string, which the log text treats as playable. If no card passes, 0 is returned, and
    /// every card's verdict is logged as one block.
    /// </summary>
    public static int ChoixCarteValideParDefaut(int Joueur)
    {
        List<int> Tablecarte = Belote.RenvoieTableauMain(Joueur);

        int chosencarte = 0;
        string SuiviLog ="";
        string SousSuiviLog = "";
        SuiviLog += "- Ai _ GetcarteParDefaut \n";

        for (int i = 0; i < Tablecarte.Count; i++)
        {
            SousSuiviLog = Belote.Testjoueur(Joueur, i);
            if (SousSuiviLog == "")
            {
                chosencarte = Tablecarte[i];
                SuiviLog = SuiviLog + "TEST JOUEUR_ Carte jouable : " + Belote.CarteStr(Tablecarte[i]) + " " + SousSuiviLog + "\n";

            }
            else
            {
                SuiviLog = SuiviLog + "TEST JOUEUR_ Carte non jouable: " + Belote.CarteStr(Tablecarte[i]) + " " + SousSuiviLog + "\n";

            }
        }

        SuiviLog = SuiviLog + "Ai _ GetcarteParDefaut Choisie " + Belote.CarteStr(chosencarte) + "\n";
        Debug.Log("<color=white>"+SuiviLog +"</color>");

        return chosencarte;

    }

    /// <summary>
    /// Builds the situation from Belote's state, then decides by trick position. A jeu_Coup of 1
    /// means leading, where no requested colour is read; higher values follow the colour of
    /// jeu_Carte_PremierePosee. While nothing is chosen, varCarteAChoisir stays at 0 or is set to
    /// -1 by helpers or vetoes, which is why every fallback tests &lt;= 0.
    /// </summary>
    public static int ChoixMeilleureCarte(int Joueur)
    {

        bool AtoutsEncoreDehors = false;
        bool AdversairesNOntPlusDAtout = false;
        int CarteMaitreCouleurDemandee = 0;
        string SuiviLog = "";
        List<int> Tablecarte = Belote.RenvoieTableauMain_UniquementCartesJouables(Joueur);

        int    Coul_Atout = Belote.jeu_CoulAtout;
        int    varCarteAChoisir = 0;
        int    varAppel = 0;
        bool   FournitPas = false;
        // CarteAs is looked up with value 11 and colour argument 0. varCartePourAppel is a card in
        // that ace's colour, looked up with the argument 4, and is the card played when making a
        // call.
        int    CarteAs = Belote.Numero_Carte_Valeur_Dans_Main(Tablecarte,0,11);
        int    varCoulCarteAs = Belote.CarteCoul(CarteAs);
        int    varCartePourAppel = Belote.Numero_Carte_DePlusValeur_Max_Dans_Main(Tablecarte,varCoulCarteAs,4);
        int    Preneur =   Belote.jeu_Preneur;
        bool    MaitreAtout=false;
        bool    MaitreCouleur=false;
        bool    CanTrumpAnyway=false;
        int     CouleurDemandee = -1;
        bool    bPeutFournir=false;

        int     Numero_MonEquipier = Belote.Partenaire(Joueur);                // Variable local = numero partenaire
        int     Numero_AdversaireGauche = 0;
        int     Numero_AdversaireDroit = 0;
        bool    AdversaireACoupeEtEstMaitre = false;
        
        int     QQuonAcoupe_QuiEstMaitre = Belote.Numero_JoueurQuiaCoupeEtEstMaitre();

        // Seats are numbered 1 to 4; for example, seat 1 has seat 4 on its left and seat 2 on its
        // right. Any other value leaves both opponents at 0.
        switch (Joueur)
        {
            case 1:
                Numero_AdversaireGauche = 4;
                Numero_AdversaireDroit = 2;
                break;
            case 2:
                Numero_AdversaireGauche = 1;
                Numero_AdversaireDroit = 3;
                break;
            case 3:
                Numero_AdversaireGauche = 2;
                Numero_AdversaireDroit = 4;
                break;
            case 4:
                Numero_AdversaireGauche = 3;
                Numero_AdversaireDroit = 1;
                break;

        }

        if (Belote.MainACoul(Joueur, Coul_Atout))
        {
            CanTrumpAnyway = true;
        }



        // Opponents count as having trumped and leading only when
        // Numero_JoueurQuiaCoupeEtEstMaitre returns one of the two seats computed above.
        if (QQuonAcoupe_QuiEstMaitre == Numero_AdversaireGauche | QQuonAcoupe_QuiEstMaitre == Numero_AdversaireDroit)
        {
            AdversaireACoupeEtEstMaitre = true;
        }

        bool QueLequipierEstMaitre = false;
        if (Belote.JoueurMaitrePlis() == Numero_MonEquipier)
        {
            QueLequipierEstMaitre = true;
        }


        if (Belote.Numero_Carte_Maitre_Dans_Main(Tablecarte, Coul_Atout) > 0)
        {
            MaitreAtout=true;
        }

        if (Belote.Numero_Carte_Maitre_Dans_Main(Tablecarte,0)>0)
        {
            MaitreCouleur = true;
        }


        if (Belote.AtoutsEncoreDehors(Joueur) > 0 ) // Sert au premier coup à l'atout uniquement dans l'analyse
        {
            AtoutsEncoreDehors  = true;
        }

        // Both opponents must be flagged in jeu_Analyse_JoueurAplusAtout, the per-seat array
        // indexed 1 to 4 that AnalyseLesCartespassees fills. One flagged opponent is not enough.
        if (Belote.jeu_Analyse_JoueurAplusAtout[Numero_AdversaireGauche] && Belote.jeu_Analyse_JoueurAplusAtout[Numero_AdversaireDroit])
        {
            AdversairesNOntPlusDAtout = true;
        }

        // The requested colour, the ability to follow and the master card in that colour are
        // computed only once a card has been laid; while leading they keep -1, false and 0.
        if (Belote.jeu_Coup > 1)
        {
            CouleurDemandee = Belote.CarteCoul(Belote.jeu_Carte_PremierePosee);
            bPeutFournir = Belote.MainACoul(Joueur,CouleurDemandee);
            CarteMaitreCouleurDemandee = Belote.Numero_Carte_Maitre_Dans_Main(Tablecarte,CouleurDemandee);
        }
        // Definition des variables commune. FIN

        SuiviLog = SuiviLog + "Point de situation avant réflexion du joueur : " + Joueur.ToString();
        SuiviLog = SuiviLog + "Atouts encore dehors pour joueur : " + Belote.AtoutsEncoreDehors(Joueur).ToString() + " Coup: " + Belote.jeu_Coup.ToString() + " </color>\n ";
        SuiviLog = SuiviLog + "Partenaire maitre ? : " + QueLequipierEstMaitre.ToString() + "\n ";
        SuiviLog = SuiviLog + "Joueur qui est maitre  : " + Belote.JoueurMaitrePlis().ToString() + "\n ";
        SuiviLog = SuiviLog + "Opposants ont coupé ? : " + AdversaireACoupeEtEstMaitre.ToString() + "\n ";
        SuiviLog = SuiviLog + "QQun à coupé et est maitre ? : Joueur numéro : " + QQuonAcoupe_QuiEstMaitre.ToString() + "\n ";
        SuiviLog = SuiviLog + "Joueur 1 fournit a plus d'atout : " + Belote.jeu_Analyse_JoueurAplusAtout[1].ToString() + "\n";
        SuiviLog = SuiviLog + "Joueur 2 fournit a plus d'atout : " + Belote.jeu_Analyse_JoueurAplusAtout[2].ToString() + "\n";
        SuiviLog = SuiviLog + "Joueur 3 fournit a plus d'atout : " + Belote.jeu_Analyse_JoueurAplusAtout[3].ToString() + "\n";
        SuiviLog = SuiviLog + "Joueur 4 fournit a plus d'atout : " + Belote.jeu_Analyse_JoueurAplusAtout[4].ToString() + "\n";

        SuiviLog += "-----------------------\n";
        SuiviLog = SuiviLog + "- Ai Main : " + Tablecarte.Count.ToString() + " cartes : " + Belote.AfficheEnTexteContenuMain(Tablecarte) + "\n ";
 
        if (Belote.jeu_Coup == 1)
        {
            SuiviLog += "- Ai _ Reflechis dans le cadre du premier coup\n";

            // Applies to the taker and to the taker's partner. The partner then also passes
            // through the non-taker block below, which acts only if nothing was chosen here.
            if (Joueur == Preneur || Numero_MonEquipier == Preneur)
            {

                if (MaitreAtout && AtoutsEncoreDehors)
                {
                    if (!AdversairesNOntPlusDAtout)
                    {

                        SuiviLog += "- Ai _ Décision : Preneur Joue un atout maitre il en reste dehors\n";
                        varCarteAChoisir = Belote.Numero_Carte_Maitre_Dans_Main(Tablecarte, Coul_Atout);
                    }
                    else
                    {
                        SuiviLog += "- Ai _ Décision : Preneur ne joue pas un atout maitre opposant n'en ont plus\n";

                    }
                }

                // If no master trump was led, the lowest trump is tried, provided trumps remain
                // out and opponents aren't known to be void.
                if (varCarteAChoisir == 0 & AtoutsEncoreDehors && !AdversairesNOntPlusDAtout)
                {
                    SuiviLog += "- Ai _ Décision : Preneur Joue une carte non maitre à l'atout\n";
                    varCarteAChoisir = Belote.Numero_Carte_DePlusFaibleValeur_Dans_Main(Tablecarte, Coul_Atout);
                    if (varCarteAChoisir == -1) SuiviLog = SuiviLog + "- Ai _  Constat : Pas datout non maitre trouvé";

                    // These two vetoes keep a lowest trump only when it is worth 4 points or less.
                    // For example, a value of 14 fails the first test, 10 or 11 fail the second,
                    // and 3 passes; a vetoed or missing card becomes -1 so later steps try again.
                    if (Belote.CartePts(varCarteAChoisir) > 11) { SuiviLog += "- Ai _  Constat : On ne va pas partir au 14 pour faire tomber le Valet"; varCarteAChoisir = -1; }
                    if (Belote.CartePts(varCarteAChoisir) > 4 && Belote.CartePts(varCarteAChoisir) < 14) { SuiviLog += "- Ai _  Constat : On ne va pas partir au 10 ou a l'AS pour faire tomber le Valet ou le 14"; varCarteAChoisir = -1; }

                }

                if (MaitreCouleur && varCarteAChoisir <= 0)
                {
                    SuiviLog += "- Ai _ Décision : Preneur Joue une carte maitre non atout\n";
                    varCarteAChoisir = Belote.Numero_Carte_Maitre_Dans_Main(Tablecarte, 0);

                    // When the partner has a pending call, a master card worth under 10 points is
                    // dropped so that the call can be answered by the next block instead.
                    if (Belote.jeu_Analyse_JoueurA_FaitAppel[Numero_MonEquipier] > 0)
                    {
                        if (Belote.CartePts(varCarteAChoisir) < 10) varCarteAChoisir = -1;
                    }
                    else
                    {
                        if (varCarteAChoisir == -1) SuiviLog += "- Ai _  Constat : Pas de carte maitre  maitre trouvee";
                    }

                }
            }


            if (Joueur != Preneur)
            {
 

                if (MaitreCouleur && varCarteAChoisir <= 0)
                {
                    SuiviLog += "- Ai _ Décision : Preneur Joue une carte maitre non atout\n";
                    varCarteAChoisir = Belote.Numero_Carte_Maitre_Dans_Main(Tablecarte, 0);
                    if (varCarteAChoisir == -1) SuiviLog += "- Ai _  Constat : Pas de carte atout non maitre trouvee par le preneur\n";
                }
                
            }

            // A call is answered only when the hand holds the called colour. The lowest card of
            // that colour is led and the call is reset to 0, so it is answered once.
            if (varCarteAChoisir <= 0 && Belote.jeu_Analyse_JoueurA_FaitAppel[Numero_MonEquipier] > 0)
            {
                SuiviLog = SuiviLog + "- Ai _ Constat : Joueur essaye de repondre a un Appel a " + Belote.CoulStr(Belote.jeu_Analyse_JoueurA_FaitAppel[Numero_MonEquipier]) + "\n";
                if (Belote.MainACoul(Joueur, Belote.jeu_Analyse_JoueurA_FaitAppel[Numero_MonEquipier]))
                {
                    varCarteAChoisir = Belote.Numero_Carte_DePlusFaibleValeur_Dans_Main(Tablecarte, Belote.jeu_Analyse_JoueurA_FaitAppel[Numero_MonEquipier]);
                    SuiviLog = SuiviLog + "Joueur a choisi pour l'appel " + Belote.CarteStr(varCarteAChoisir) + "\n";
                    Belote.jeu_Analyse_JoueurA_FaitAppel[Numero_MonEquipier] = 0; // On supprime l'appel une fois qu'on y a répondu
                }

            }

            // Last resort when leading: the lowest non-trump card.
            if (varCarteAChoisir <= 0)
            {
                varCarteAChoisir = Belote.Numero_Carte_DePlusFaibleValeur_Dans_MainNonAtout(Tablecarte);
                SuiviLog += "- Ai _ Décision : Joueur pas de carte maitre  au premier coup Joue une carte de faible valeur non Atout\n";
            }
        }


        if (Belote.jeu_Coup > 1)
        {
            SuiviLog += "- Ai _ Reflechis dans le cadre du deuxième, troisième, et (quatrième coup modifiable)\n";

            // When holding the master card of the requested colour, it is played only if no
            // opponent has trumped and leads; otherwise the lowest card of that colour is given
            // up.
            if (CarteMaitreCouleurDemandee > 0)
            {
                SuiviLog += "- Ai _  Constat : Je possede une carte maitre à la couleur demandée\n";
                if (!AdversaireACoupeEtEstMaitre)
                {
                    varCarteAChoisir = Belote.Numero_Carte_Maitre_Dans_Main(Tablecarte, CouleurDemandee);
                    SuiviLog += "- Ai _  Décision : Pas coupé donc joue une carte maitre à la couleur demandée\n";
                }
                else
                {
                    SuiviLog += "- Ai _  Décision : Ne joue pas une carte maitre à la couleur demandée car elle a été coupée\n";
                    varCarteAChoisir = Belote.Numero_Carte_DePlusFaibleValeur_Dans_Main(Tablecarte, CouleurDemandee);
                }
            }

            if (CarteMaitreCouleurDemandee <= 0)
            {
                SuiviLog += "- Ai _  Constat : Je ne possede pas de carte maitre à la couleur demandée\n";

                if (bPeutFournir)
                {
                    SuiviLog += "- Ai _  Constat : Mais je peux fournir  à la couleur demandée\n";
                    varCarteAChoisir = Belote.Numero_Carte_DePlusFaibleValeur_Dans_Main(Tablecarte, CouleurDemandee);
                    SuiviLog += "- Ai _ Décision : Joue une carte de faible valeur à la couleur demandée\n";
                }


                if (!bPeutFournir)
                {
                    SuiviLog += "- Ai _  Constat : Et je ne peux pas fournir  à la couleur demandée\n";

                    // Unable to follow, the player overtrumps with the master trump when an
                    // opponent has trumped and leads. Otherwise it trumps low only when the
                    // partner isn't winning, so a trick the partner holds isn't trumped.
                    if (MaitreAtout & AdversaireACoupeEtEstMaitre)
                    {
                        SuiviLog += "- Ai _  Decision : Mais j'ai de l'atout apparement c'est coupé je monte\n";
                        varCarteAChoisir = Belote.Numero_Carte_Maitre_Dans_Main(Tablecarte, Coul_Atout);
                    }
                    else
                    {
                        if (CanTrumpAnyway && !QueLequipierEstMaitre)
                        {
                            SuiviLog += "- Ai _  Decision : Mais j'ai de l'atout non maitre et je coupe ou pisse\n";
                            varCarteAChoisir = Belote.Numero_Carte_DePlusFaibleValeur_Dans_Main(Tablecarte, Coul_Atout);
                        }
                    }


                    if (!CanTrumpAnyway)
                    {

                        SuiviLog += "- Ai _  Constat : Je ne peux pas couper\n";

                        // With no trump at all, the discard is used only when the partner leads
                        // and the helper returns a card above 0.
                        int Discard = Belote.Numero_Carte_A_Defausser_A_Autre_Couleur_SurPartenaire(Tablecarte, CouleurDemandee, Belote.jeu_Coup);

                        SuiviLog = SuiviLog + "- Ai _  Constat : Je voudrais bien me defausser du " + Belote.CarteStr(Discard) + "\n";
 
                        if (QueLequipierEstMaitre && Discard > 0)
                        {
                            varCarteAChoisir = Discard;
                            SuiviLog = SuiviLog + "- Ai _ Décision : Partenaire MAITRE et peux pas fournir je me defausse de " + Belote.CarteStr(Discard) + "\n";
                        }
                        else
                        {

                            SuiviLog += "- Ai _ Constat : Partenaire PAS maitre, pas  de defausse, je ne peux pas fournir je joue une carte de faible valeur non atout, mais je choisis pas là \n";

                            // This branch is reached with the partner leading only when no discard
                            // was found. An ace in hand plus a call card lets the player play the
                            // call card and put its colour in varAppel for
                            // AnalyseLesCartespassees.
                            if (QueLequipierEstMaitre && (CarteAs > 0) && (varCartePourAppel > 0))
                            {
                                SuiviLog = SuiviLog + "- Ai _ Décision : Joueur fait un Appel a " + Belote.CoulStr(varCoulCarteAs) + "\n";
                                varAppel = Belote.CarteCoul(varCartePourAppel);
                                varCarteAChoisir = varCartePourAppel;
                            }
                            else
                            {
                                SuiviLog += "- Ai _ Constat : Partenaire pas maitre ou pas d'As ou carte  pour faire appel\n";
                            }

                        }
                    }

                    // Covers every path above that left nothing chosen, including the case where
                    // the partner leads and the player holds trumps but picked none.
                    if  (varCarteAChoisir <= 0)
                    {
                        varCarteAChoisir = Belote.Numero_Carte_DePlusFaibleValeur_Dans_MainNonAtout(Tablecarte);
                        SuiviLog += "- Ai _ Décision : Joueur pas de carte pour fournir, peut pas couper, joue une carte de faible valeur\n";

                    }

                }

            }
 
        }

        // On the fourth card, with a master card in the requested colour and no opponent trumping
        // and leading, the choice is replaced by the card the helper finds just above, since
        // nobody plays after the fourth card of a four-seat trick.
        if (Belote.jeu_Coup == 4 && CarteMaitreCouleurDemandee > 0 & !AdversaireACoupeEtEstMaitre)
        {
            varCarteAChoisir = Belote.Numero_Carte_Maitre_JusteAuDessus_Dans_Main(Tablecarte, CouleurDemandee);
            SuiviLog += "- Ai _ Nouvelle Décision : Joueur au quatrieme coup Joue une carte maitre Juste au dessus à la couleur demandée, impasse\n";
        }

        SuiviLog = SuiviLog + "Ai _Refexion avancée a Choisi " + Belote.CarteStr(varCarteAChoisir)  + "\n";
        Debug.Log("<color=white>" + SuiviLog + "</color>");

        // Marks the player as out of trumps when, after the lead, a non-trump is chosen while
        // trump was requested or the requested colour could not be followed.
        if (Belote.CarteCoul(varCarteAChoisir) != Coul_Atout)
        {
            if (Belote.jeu_Coup > 1 && (CouleurDemandee == Coul_Atout || !bPeutFournir))
            {
                FournitPas = true;
            }
        }


        AnalyseLesCartespassees(Joueur, varCarteAChoisir, FournitPas, varAppel);
        return varCarteAChoisir;


    }
    /// <summary>
    /// The FournitPas flag is stored under Belote.jeu_JoueurEnCours, while a call colour above 0 is
    /// stored under J. The partner reads that call back while leading and clears it once answered.
    /// </summary>
    public static void AnalyseLesCartespassees(int J, int CarteJouee, bool FournitPas, int CoulDappel)
    {
        if (FournitPas)
        {
            Debug.Log("Le Joueur " + Belote.jeu_JoueurEnCours.ToString() + "semble ne pas fournir à Atout sur ce coup ");

            Belote.jeu_Analyse_JoueurAplusAtout[Belote.jeu_JoueurEnCours] = true;
        }

        if (CoulDappel > 0)
        {
            Belote.jeu_Analyse_JoueurA_FaitAppel[J] = CoulDappel;
        }
    }


    /// <summary>
    /// Only logs the message in red with the card number; it never changes or rejects the card.
    /// </summary>
    public static void Alert(string text, int value)
    {
        Debug.Log("<color=red>" + text + " Carte N° " + value.ToString() + "</color>");
    }

    }
