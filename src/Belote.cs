using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using UnityEngine.UI;

[System.Serializable]
public static class Belote
{

    public static int jeu_Speed = 2;
    public static bool jeu_MelangeAchaqueDonne = false;
    public static bool jeu_SonDuJeu = true;


    public static int jeu_SensRotation =1;  // -1 clockwise, 1 anticlockwise
    public static bool jeu_MontreScoreFindeMene = false;



    //Define the cards 1 = 7, 2 = 8, 3 = 9, 4 = 10, 5 = valet, 6 = dame, 7 = roi, 8 = as

    public static int[] jeu_Pile = new int[33];     //Game pile



    public static int jeu_JoueurRecevantLaDonne;
    public static int jeu_Preneur;

    public static int jeu_TourNum; // numéro du pli en cours dans la donne, de 1 à 8
    public static int jeu_MeneNum;  //numéro de la donne (mène) en cours dans la partie

    public static int jeu_MenePointsNous=0; // Number of points for the player (this deal)
    public static int jeu_MenePointsEux =0; // Number of Point for the counterpart (this deal)
    public static int jeu_PlisRealisesNous = 0;//nombre de cartes prises par les nous
    public static int jeu_PlisRealisesEux = 0;//nombre de cartes prises par les Eux

    public static int jeu_PtsGlobalNous = 0; // Number of points for the player (global for the game) )
    public static int jeu_PtsGlobalEux = 0; // Number of Point for the counterpart(global for the game)
    public static int jeu_PtsEnLitige=0; // If the preneur is 'dedans' points inn litige go to the other side (+ or - 81 points)

    public static int jeu_Coup; // Number of the Turn within a pli;
    public static int jeu_CoulAtout; // The trump suit chosen for this deal
    public static int jeu_CarteProposee; //The Suggested trump  
    public static int jeu_Carte_PremierePosee; //The first card played at the beginning of the coup

    public static int jeu_Carte_Choisie; // l'ID de la carte choisie par le joueur
    /// <summary>
    /// Slot i holds player i + 1's card in the current trick; 0 means not played yet.
    /// </summary>
    public static int[] jeu_Plis_Encours = new int[4];
    public static List<int> jeu_Cartes_Ramassees_Eux = new List<int>(); //Cartes Ramassees par EUX
    public static List<int> jeu_Cartes_Ramassees_Nous = new List<int>(); //Cartes Ramassees par NOUS
    public static int jeu_PointsPourGagnerPartie = 1000;
    public static int jeu_MeneMaxPourGagnerPartie = 12;
    
    public static int jeu_AnnoncesValeur_Belote = 20;


    public static List<string> jeu_ResultatPartieTexte = new List<string>();
    public static string jeu_ResultatPartieTexteResumeCourt = "";
    public static int jeu_BeloteAnnonceeParJoueurNum;


    /// <summary>
    /// Indexed by player number 1 to 4; slot 0 is unused.
    /// </summary>
    public static bool[] jeu_Analyse_JoueurAplusAtout= new bool[5];
    public static int[] jeu_Analyse_JoueurA_FaitAppel = new int[5];

    public enum PartieType{

        Gt_Automatique=0,
        Gt_Normal,

    }

    public static PartieType Jeu_PartieType ;

    public enum PartiePoints{

        Gt_12Donnes=0,
        Gt_500Points,
        Gt_1000Points,
        Gt_1500Points,
        Gt_2000Points,
        Gt_5000Points,

    }

    public enum PartieRotType{

        Ro_horaire =0,
        Ro_antihoraire,


    }


    public static int jeu_DonneurEnCours = 1;
    public static int jeu_JoueurEnCours; //The player number who has the game
    public static List<int> Joueur_Main1 = new List<int>();
    public static List<int> Joueur_Main2 = new List<int>();
    public static List<int> Joueur_Main3 = new List<int>();
    public static List<int> Joueur_Main4 = new List<int>();


    /// <summary>
    /// Players are numbered 1 to 4, and the previous of 1 wraps to 4.
    /// </summary>
    public static int JoueurPrecedent(int joueur)
    {
        if((joueur-1)==0)
            return 4;
        else
            return joueur-1;
    }

    /// <summary>
    /// 4 wraps to 1: (4 % 4) + 1.
    /// </summary>
    public static int JoueurSuivant(int joueur)
    {
        return (joueur % 4)+1;
    }

    public static int JoueurOpposantDroit(int joueur)
    {
        return JoueurSuivant(joueur);
    }

    public static int JoueurOpposantGauche(int joueur)
    {
        return JoueurPrecedent(joueur);
    }


    public static void ClassBelote()  //Initialisation of the class when start
    {
        UnityEngine.Debug.Log("Initialisation de la classe belote");
        CreationDuPaquet();
        Melange();
    }


    public static void NouvellePartie(PartieType Gm, PartieRotType Rt, PartiePoints Pts)
    {
        // Set before the switch so that only the 12-deal mode lowers the deal limit. That mode
        // also raises the point target to 50000, so the deal count ends the game.
        jeu_MeneMaxPourGagnerPartie = 200;

        switch(Gm){
            case PartieType.Gt_Automatique:
                UnityEngine.Debug.Log("Création de partie automatique");
                Jeu_PartieType = Gm;
                break;
            case PartieType.Gt_Normal:
                UnityEngine.Debug.Log("Création de partie nomale");
                Jeu_PartieType = Gm;
                break;
        }


        switch(Pts){
            case PartiePoints.Gt_12Donnes:
                 UnityEngine.Debug.Log("Création de partie 12 Donnes");
                 jeu_PointsPourGagnerPartie = 50000;
                 jeu_MeneMaxPourGagnerPartie = 12;
                break;
            case PartiePoints.Gt_500Points:
                 UnityEngine.Debug.Log("Création de partie 500 Points");
                 jeu_PointsPourGagnerPartie = 500;
                break;
            case PartiePoints.Gt_1000Points:
                 UnityEngine.Debug.Log("Création de partie en 1000 Points");
                 jeu_PointsPourGagnerPartie = 1000;
                break;
            case PartiePoints.Gt_1500Points:
                 UnityEngine.Debug.Log("Création de partie 1500 Points");
                 jeu_PointsPourGagnerPartie = 1500;
                break;
            case PartiePoints.Gt_2000Points:
                 UnityEngine.Debug.Log("Création de partie 2000 Points");
                 jeu_PointsPourGagnerPartie = 2000;
                break;
            case PartiePoints.Gt_5000Points:
                UnityEngine.Debug.Log("Création de partie 5000 Points");
                jeu_PointsPourGagnerPartie = 5000;
                break;
        }


        switch(Rt){
            case PartieRotType.Ro_horaire:
                UnityEngine.Debug.Log("      Sens horaire");
                // -1 matches the clockwise meaning given for jeu_SensRotation.
                jeu_SensRotation = -1;
                break;
            case PartieRotType.Ro_antihoraire:
                UnityEngine.Debug.Log("      Sens anti-horaire");
                jeu_SensRotation =1;
                break;

        }
    }
    

    /// <summary>
    /// Index 0 is unused, and slot i receives card i. Must run before Melange or Coupe, which only
    /// move existing values.
    /// </summary>
    public static void CreationDuPaquet() //Create the values of each card within the array
    {
        for (int i = 1; i < 33; i++)
        {
            jeu_Pile[i] = i;
        }
        UnityEngine.Debug.Log("Paquet Créé");
    }
    /// <summary>
    /// Swaps random pairs of slots; index 0 is never touched, so the deck stays in positions 1 to
    /// 32.
    /// </summary>
    public static void Melange()//Random cuts
    {
        int temp;
        int randa;
        int randb;

        for (int i = 1; i < UnityEngine.Random.Range(100, 300); i++)
        {
            randa = UnityEngine.Random.Range(1, 33);
            randb = UnityEngine.Random.Range(1, 33);
            temp = jeu_Pile[randa];
            jeu_Pile[randa] = jeu_Pile[randb];
            jeu_Pile[randb] = temp;
        }
        UnityEngine.Debug.Log("Paquet Mélangé");
    }
    /// <summary>
    /// Cut point is 3 to 29. With 10, old cards 10 to 32 move to positions 1 to 23, then old 1 to 9
    /// fill 24 to 32. Index 0 stays 0 and is copied back as such.
    /// </summary>
    public static void Coupe()
    {
        int i = 0;
        int[] tabtemp = new int[33];
        int cutpoint = UnityEngine.Random.Range(3, 30);
        int countertemp = 0;
        int c = 0;

        for (c = cutpoint; c < 33; c++) { countertemp++; tabtemp[countertemp] = jeu_Pile[c]; } // On Inscrit ici Les cartes retournees par laa coupe

        for (i = 1; i < cutpoint; i++) { countertemp += 1; tabtemp[countertemp] = jeu_Pile[i]; }// On Inscrit ici les cartes du dessous par laa coupe
        System.Array.Copy(tabtemp, jeu_Pile, jeu_Pile.Length);
        UnityEngine.Debug.Log("Paquet Coupé");
    }

    public static void PlisEnCoursVide()
    {
        for (int i = 0; i < 4; i++)
        {
            jeu_Plis_Encours[i] = 0;
        }
    }

    public static void MainsVide()
    {
        Joueur_Main1.Clear();
        Joueur_Main2.Clear();
        Joueur_Main3.Clear();
        Joueur_Main4.Clear();

        // The arrays have five slots so that player numbers 1 to 4 index them directly.
        for (var i = 0; i < 5; i++)// 5 joueurs
        {
            jeu_Analyse_JoueurAplusAtout[i]=false;
            jeu_Analyse_JoueurA_FaitAppel[i]=0;
        }
        
    }
    public static void Jeu_Cartes_RamasseesVide()
    {
            jeu_Cartes_Ramassees_Eux.Clear();
            jeu_Cartes_Ramassees_Nous.Clear();           
    }

    public static void JoueCarte(int JNum, int Carte)
    {
        // Slot JNum - 1, so player 1 fills slot 0.
        jeu_Plis_Encours[JNum-1] = Carte;
        EnleveCarteJoueeDeLaMain(JNum, Carte);              //Retire la sarte jouée de la main
    }
    public static void EnleveCarteJoueeDeLaMain(int JNum, int Carte)
    {
        List<int> TableauMain = RenvoieTableauMain(JNum);

        // The list comes straight from the hand field, so Remove already changes the hand. Only
        // the first matching card is removed, and none if the card is absent.
        TableauMain.Remove(Carte);

        if(JNum==1){ Joueur_Main1=TableauMain; }
        if(JNum==2) { Joueur_Main2=TableauMain; }
        if(JNum==3) { Joueur_Main3=TableauMain; }
        if(JNum==4) { Joueur_Main4=TableauMain; }
    }

    public static void RemoveValueFromArray(ref int[] array, int id)
    {
        int numOfElementsToRemove = 0;
        int i, j = 0;

        for (i = 0; i < array.Length; i++)
        {
            if (array[i] == id)
            {
                numOfElementsToRemove++;
            }
        }

        int[] result = new int[array.Length - numOfElementsToRemove];

        for (i = 0; i < array.Length; i++)
        {
            if (array[i] != id)
            {
                result[j] = array[i];
                j++;
            }
        }
        array = result;
    }

    /// <summary>
    /// Players 1 and 3 form Nous, 2 and 4 Eux. All four slots are added, so the trick must be
    /// complete; any other value adds nothing.
    /// </summary>
    public static void AjoutePliDansPile(int JMaitre)
    {
        if (JMaitre == 1 || JMaitre == 3)// ajout a l'equipe NOUS NOUS
        {
            for (int i = 0; i < 4; i++)
            {
                jeu_Cartes_Ramassees_Nous.Add(jeu_Plis_Encours[i]);
            }
        }
        if (JMaitre == 2 || JMaitre == 4)// ajout a l'equipe EUX EUX
        {
            for (int i = 0; i < 4; i++)
            {
                jeu_Cartes_Ramassees_Eux.Add(jeu_Plis_Encours[i]);
            }
        }
    }

    /// <summary>
    /// Must run while the last trick is still in jeu_Plis_Encours, because dix de der goes to
    /// JoueurMaitrePlis() of that trick. Card points follow jeu_CoulAtout at call time.
    /// </summary>
    public static void CompteLesPoints()
    {
        
        jeu_MenePointsNous=0;
        jeu_MenePointsEux=0;

        jeu_PlisRealisesNous = 0;
        jeu_PlisRealisesEux = 0;


        foreach (var item in jeu_Cartes_Ramassees_Nous)
        {
            jeu_MenePointsNous = jeu_MenePointsNous + CartePts(item);
            jeu_PlisRealisesNous++;
        }
         foreach (var item in jeu_Cartes_Ramassees_Eux)
         {
            jeu_MenePointsEux = jeu_MenePointsEux + CartePts(item);
            jeu_PlisRealisesEux++;

         }

        // Dix de der is granted only when jeu_TourNum is 8. The deck's card points total 152, so
        // with the 10 a full deal sums to 162.
        if(jeu_TourNum ==8)
        {
            jeu_ResultatPartieTexte.Add("NOUS : "+jeu_MenePointsNous.ToString());
            jeu_ResultatPartieTexte.Add("EUX : "+jeu_MenePointsEux.ToString()+"\n");
                      
           if(JoueurMaitrePlis()==2 || JoueurMaitrePlis()==4) //dix de der pour les Eux
            {
                jeu_MenePointsEux += 10;
                jeu_ResultatPartieTexte.Add("Dix de der pour Eux");
            }
            if(JoueurMaitrePlis()==1 || JoueurMaitrePlis()==3) //dix de der pour les Nous   
            {
                jeu_MenePointsNous += 10; 
                jeu_ResultatPartieTexte.Add("Dix de der pour Nous");
            }

            jeu_ResultatPartieTexte.Add("+10\n");
        }

        
        // Each trick adds four cards, so the card count becomes a trick count: 12 cards give 3.
        jeu_PlisRealisesNous = jeu_PlisRealisesNous / 4;
        jeu_PlisRealisesEux = jeu_PlisRealisesEux / 4;
    }

    public static void CalculePointsFinauxRealises()
    {
        int NouspointsReels=0;
        int EuxpointsReels=0;

        int ValeurBonusEux =0;
        int ValeurBonus =0;

        int EcartContrat =0;

        // Contract threshold for the taking team. It rises to 91 when either team declared belote,
        // and the declaring team's 20 counts toward reaching it. Taking with belote and 75 card
        // points gives 95, so the taker passes by 4. Without belote, exactly 81 is a litige.
        int ValeurContrat =81;   //Prise a 81


        bool Descendu = false;
        bool Monte = false;
        int[] belote_PourNous = {1,3};
        int[] belote_PourEux = {2,4};


        // LA BELOTE !!!!!!!!!!!!!!!!!!!!!!!!!!
        if(belote_PourNous.Contains(jeu_BeloteAnnonceeParJoueurNum)){
            ValeurContrat =91;
            ValeurBonus =jeu_AnnoncesValeur_Belote;
        }

        if(belote_PourEux.Contains(jeu_BeloteAnnonceeParJoueurNum)){
            ValeurContrat =91;
            ValeurBonusEux =jeu_AnnoncesValeur_Belote;
        }

            

        // EVALUATION DU TOTAL REALISE 
        if(jeu_Preneur ==1 || jeu_Preneur ==3){
            if(jeu_MenePointsNous==0)
            {
                // jeu_PlisRealisesNous is the trick count from CompteLesPoints, so this runs only
                // when the taker took no trick. The defenders then score 252.
                if(jeu_PlisRealisesNous==0)  //GROS CAPOT
                {
                    EuxpointsReels = 252;
                }

                jeu_ResultatPartieTexte.Add("Capot preneur\n");
            }

            // Dedans: the taker's points plus its belote bonus stay below the contract, and the
            // defenders then score 162. A taker with no trick falls only to the block above,
            // because of the >= 1 test.
            if(jeu_PlisRealisesNous>=1 && jeu_MenePointsNous+ValeurBonus<= (ValeurContrat-1)) //Equipe Nous est dedans!
            {
                EcartContrat = ValeurContrat - (jeu_MenePointsNous + ValeurBonus);

                EuxpointsReels= 162;
                Monte = true;

                jeu_ResultatPartieTexte.Add( "Nous sommes dedans de: "+EcartContrat.ToString()+" points\n");
            }

            // Litige: the taker lands exactly on the contract. The defenders score 81, and another
            // 81 is held in jeu_PtsEnLitige. That amount keeps growing over consecutive litiges
            // until a later deal sets Descendu or Monte.
            if( jeu_MenePointsNous + ValeurBonus == ValeurContrat) //LITIGE !!!!!!!!!!!
            {   
                EuxpointsReels =81;

                jeu_PtsEnLitige =jeu_PtsEnLitige + 81; // Point en litige!!!!

                jeu_ResultatPartieTexte.Add("Nous sommes en litige\n");
            }


            // Passed: each team keeps its own card points. 162 is excluded here and handled by the
            // capot test below.
            if(jeu_MenePointsNous + ValeurBonus > ValeurContrat && jeu_MenePointsNous<=161) // L'Equipe preneur " Nous " a remonté les bretelles aux VILAINS!!!
            {
                NouspointsReels = jeu_MenePointsNous;
                EuxpointsReels =jeu_MenePointsEux;

                EcartContrat = jeu_MenePointsNous+ValeurBonus-ValeurContrat;

                Descendu = true;

                jeu_ResultatPartieTexte.Add("Nous sommes passés de: "+EcartContrat.ToString()+" points\n");

            }
            // 162 means every card point plus dix de der. It is a capot worth 252 only if the
            // other team took no trick. Otherwise the taker scores 162 and the defenders nothing.
            if(jeu_MenePointsNous==162)
            {
                if(jeu_PlisRealisesEux==0) //Capot Preneur "NOUS" a fait Capot
                {
                    NouspointsReels=252;

                    jeu_ResultatPartieTexte.Add("Nous avonc fait Capot\n");
                }
                else                                        //PRESQUE CAPOT FAIT PAR PRENEUR "NOUS"
                {
                    NouspointsReels=162;
                    Descendu = true;

                    jeu_ResultatPartieTexte.Add("Presque capot, un plis pour eux\n");
                }
                
            }

        }
///////////////// ON CHANGE DE C2TE POUR JOUEUR PRENEUR   //EUX /////////////////////////
        if(jeu_Preneur ==2 || jeu_Preneur ==4){
            if(jeu_MenePointsEux==0)
            {
                if(jeu_PlisRealisesEux==0) //CAPOT!!!!!!!!
                    NouspointsReels = 252;

                jeu_ResultatPartieTexte.Add("Capot preneur\n");
            }

            if(jeu_PlisRealisesEux>=1 && jeu_MenePointsEux + ValeurBonusEux <= (ValeurContrat-1)) //Equipe Eux est dedans!
            {
                EcartContrat = ValeurContrat - (jeu_MenePointsEux+ValeurBonusEux);

                NouspointsReels = 162;

                Descendu = true;

                jeu_ResultatPartieTexte.Add("Adversaires sont dedans de: "+EcartContrat.ToString()+" points\n");
            }

            if(jeu_MenePointsEux + ValeurBonusEux == ValeurContrat) //LITIGE !!!!!!!!!!!
            {   
                NouspointsReels =81;
                jeu_PtsEnLitige =jeu_PtsEnLitige + 81; // Point en litige!!!!
                jeu_ResultatPartieTexte.Add("Adversaires sont en litige\n");
            }

            if(jeu_MenePointsEux + ValeurBonusEux > ValeurContrat && jeu_MenePointsEux<=161) // L'Equipe preneur " Eux " a remonté les bretelles aux VILAINS!!!
            {
                EuxpointsReels = jeu_MenePointsEux;
                NouspointsReels =jeu_MenePointsNous;

                EcartContrat = jeu_MenePointsEux+ValeurBonusEux-ValeurContrat;

                Monte = true;

                jeu_ResultatPartieTexte.Add("Adversaires sont passés de: "+EcartContrat.ToString()+" points\n");
            }
            if(jeu_MenePointsEux==162)
            {
                if(jeu_PlisRealisesNous==0) //CAPOT par , le Preneur EUX a fait Capot
                {
                    EuxpointsReels = 252;
                    jeu_ResultatPartieTexte.Add("Adversaires nous ont mis Capot\n");
                }
                else                        //PRESQUE CAPOT - NOUS le preneur EUX BORDURE !
                {
                    EuxpointsReels = 162;



                    Monte = true;
                    jeu_ResultatPartieTexte.Add("Presque capot, un plis pour nous\n");


                }         
            }
        }

        
        // Reads the last result line. CompteLesPoints or the branches above must have added one,
        // since an empty list throws here.
        jeu_ResultatPartieTexteResumeCourt = jeu_ResultatPartieTexte[jeu_ResultatPartieTexte.Count-1];

        // Held litige goes to the team that gained this deal. Descendu is set when Nous passed or
        // Eux fell dedans, and Monte in the opposite cases. A new litige sets neither flag, so its
        // 81 stays held for a later deal.
        if(jeu_PtsEnLitige>0)
        {
            if(Descendu)
            {
                NouspointsReels = NouspointsReels+jeu_PtsEnLitige;
                jeu_PtsEnLitige = 0;
                jeu_ResultatPartieTexte.Add("Litige versé à Nous\n");
            }
            if(Monte)
            {
                EuxpointsReels =EuxpointsReels+jeu_PtsEnLitige;
                jeu_PtsEnLitige =0;
                jeu_ResultatPartieTexte.Add("Litige versé à Eux\n");
            }
                
        }
        // Belote is added to the real score here, on top of counting toward the contract above.
        if (jeu_BeloteAnnonceeParJoueurNum == 1 || jeu_BeloteAnnonceeParJoueurNum == 3)
        {
            NouspointsReels = NouspointsReels + jeu_AnnoncesValeur_Belote;
            jeu_ResultatPartieTexte.Add("Belote pour Nous +20\n");
        }
          
        if (jeu_BeloteAnnonceeParJoueurNum == 2 || jeu_BeloteAnnonceeParJoueurNum == 4)
        {
            EuxpointsReels = EuxpointsReels + jeu_AnnoncesValeur_Belote;
            jeu_ResultatPartieTexte.Add("Belote pour Eux +20\n");
        }
            


        /////////////////////////On affecte les points ///////////////////////
        jeu_MenePointsEux = EuxpointsReels;
        jeu_MenePointsNous = NouspointsReels;

        jeu_PtsGlobalNous +=NouspointsReels;
        jeu_PtsGlobalEux +=EuxpointsReels;        
    }

    /// <summary>
    /// Rebuilds the deck in pickup order, Nous then Eux, without shuffling. Needs at least 32
    /// collected entries, otherwise the index throws.
    /// </summary>
    public static void ReconstruitPiles() //Rearrange les piles !
    {
        List<int> NouvellePile = new List<int>();
       NouvellePile.AddRange(jeu_Cartes_Ramassees_Nous);
       NouvellePile.AddRange(jeu_Cartes_Ramassees_Eux);

       for(int i=1; i<33; i++)
       {
           jeu_Pile[i] = NouvellePile[i-1];
       }

        return;
    }
    /// <summary>
    /// Steps by jeu_SensRotation (-1 or 1) and wraps within 1 to 4.
    /// </summary>
    public static void AvanceJoueurEnCours()
    {

        jeu_JoueurEnCours = jeu_JoueurEnCours + jeu_SensRotation;

        if ( jeu_JoueurEnCours > 4)
        {
           jeu_JoueurEnCours = 1; 
        }
        if(jeu_JoueurEnCours <1)
        {
            jeu_JoueurEnCours = 4;
        }
  
    }

    public static void AvanceJoueurRecevantLaDonne()
    {

        jeu_JoueurRecevantLaDonne = jeu_JoueurRecevantLaDonne + jeu_SensRotation;

        if ( jeu_JoueurRecevantLaDonne > 4)
        {
           jeu_JoueurRecevantLaDonne = 1; 
        }
        if(jeu_JoueurRecevantLaDonne <1)
        {
            jeu_JoueurRecevantLaDonne = 4;
        }       
    }
    public static void AvanceDonneur()
    {

        jeu_DonneurEnCours = jeu_DonneurEnCours + jeu_SensRotation;

        if ( jeu_DonneurEnCours > 4)
        {
           jeu_DonneurEnCours = 1; 
        }
        if(jeu_DonneurEnCours <1)
        {
            jeu_DonneurEnCours = 4;
        }       
    }


    /// <summary>
    /// Takes when a roll from 1 to 99 is above 50. Returns the player when jeu_CoulAtout ends above
    /// 0, else 0.
    /// </summary>
    public static int ChoisiSiPrendsOld(int Joueur, int Tour)
    {
        jeu_CoulAtout = 0;
        int CouleurChoisieParJoueur = CarteCoul(jeu_CarteProposee); // Couleur random choisie pour le tour 2

        int random = UnityEngine.Random.Range(1, 100);
        if (random > 50)
        {
            UnityEngine.Debug.Log("Dans Fonction ChoisiSiPrends --" + random.ToString() + "/50- Atout retenu ");
            if (Tour == 1)
            {
                jeu_CoulAtout = CarteCoul(jeu_CarteProposee); // first round of trump

            }
            if (Tour == 2)
            {
                while (CouleurChoisieParJoueur == CarteCoul(jeu_CarteProposee))
                {
                    CouleurChoisieParJoueur = UnityEngine.Random.Range(1, 5);
                }
                jeu_CoulAtout = CouleurChoisieParJoueur;  //Second Round of trump

            }

        }
        if (jeu_CoulAtout > 0)//prend
        {
            UnityEngine.Debug.Log(Joueur.ToString() + " Prends au tour " + Tour.ToString() + " la carte " + CarteStr(jeu_CarteProposee) + " Donc atout " + CoulStr(jeu_CoulAtout));
            return Joueur;
        }
        else
        {
            return 0;  //Personne ne prends
        }
    }
    /// <summary>
    /// Returns the player's own list, not a copy; any other number gets a new empty list.
    /// </summary>
    public static List<int> RenvoieTableauMain(int Joueur)
    {
        List<int> Table = new List<int>();
        if (Joueur == 1) { Table = Joueur_Main1; }
        if (Joueur == 2) { Table = Joueur_Main2; }
        if (Joueur == 3) { Table = Joueur_Main3; }
        if (Joueur == 4) { Table = Joueur_Main4; }

        return Table;
    }

    public static bool JoueCarteRoiOuDameBelote(int C)
    {
        bool bRoiOuDameAtout= false;
        if((CarteVal(C) ==6)  && (CarteCoul(C) == jeu_CoulAtout) ){bRoiOuDameAtout = true;}
        if((CarteVal(C) ==7)  && (CarteCoul(C) == jeu_CoulAtout) ){bRoiOuDameAtout = true;}
        return bRoiOuDameAtout;
    }

    
    /// <summary>
    /// Each suit holds one Dame (6) and one Roi (7), so two hits means both are present.
    /// </summary>
    public static bool BeloteDansjeu(List<int> main, int CoulAtout)      // Every Belote Declared or not !!!  Letss call it FOR Multiplayers
    {
        int i = 0;
        foreach(var j in main) 
         {
            if((CarteVal(j) ==6)  && (CarteCoul(j) == CoulAtout) ) i++;     //Check For all the cards
            if((CarteVal(j) ==7)  && (CarteCoul(j) == CoulAtout) ) i++;
         }

        if(i >= 2) // Si on a trouvé deux fois la meme condition: Donc la Belote doit exister
        {
            return true;
        }
        return false;
    }
    public static string CarteStr(int C)
    {
        string[] tabCoul = {"", "carreau", "coeur", "pique", "trèfle"};
        string[] tabVal = {"", "Le Sept", "Le Huit", "Le Neuf", "Le Dix", "Le Valet", "La Dame", "Le Roi", "L'As"};

        if (C > 0 && C < 33)
        {
            int v = CarteVal(C);
            int coul = CarteCoul(C);
            string strLaValeur = tabVal[v];
            string strCoul = tabCoul[coul];
            return strLaValeur+" de " + strCoul;
        }

        return "Carte inconnue valeur de C "+C.ToString();
    }
    public static string CoulStr(int C)
    {
        string[] tabCoul = {"", "carreau", "coeur", "pique", "trèfle"};


        if (C > 0 && C < 5)
        {
            return tabCoul[C];
        }
        return "Erreur Fonction ClassBelote CoulStr Renvoie Pas de Couleur " + C.ToString();
    }

    public static string PreneurStr()
    {
        string[] tabnom = {"", "Vous", "Joueur de droite", "Partenaire", "Joueur de gauche"};

        return tabnom[jeu_Preneur];

    }
    public static int CarteVal(int C)
    {
        // Cards 1 to 32 map to values 1 to 8, in blocks of eight per suit; in CarteStr, 1 is the
        // Sept and 8 the As. Card 13 gives value 5, the Valet. Out of range gives 0.
        if (C > 0 && C < 33) { return ((C - 1) % 8) + 1; }
        return 0;
    }
    public static int CartePts(int C) //Renvoie la valeur de point sur la carte
    {
        // Indexed by CarteVal - 1, Sept first. Each plain suit totals 30 points and the trump suit
        // 62 (Neuf 14, Valet 20), which makes 152 for the deck.
        int[] tabptstoutescoul = { 0, 0, 0, 10, 2, 3, 4, 11 };
        int[] tabptsdecoul = { 0, 0, 14, 10, 20, 3, 4, 11 };    //Atout

        if (C > 0 && C < 33)
        {
            if (CarteCoul(C) == jeu_CoulAtout)
            {
                return tabptsdecoul[CarteVal(C)-1];
            }
            else
            {
                return tabptstoutescoul[CarteVal(C)-1];
                
            } 
        }
        return 0;
    }
    public static int CarteRang(int C) //Renvoie le rang de la carte
    {
        // Indexed by CarteVal directly. Every trump rank (11 to 18) is above every plain rank (1
        // to 8), so comparing ranks across suits lets any trump beat any plain card. Trump order:
        // Valet 18, Neuf 17, As 16, Dix 15, Roi 14, Dame 13, Huit 12, Sept 11.
        int[] tabrangtoutescoul= { 0, 1, 2, 3, 7, 4, 5, 6, 8};
        int[] tabrangdecoul = { 0, 11, 12, 17, 15, 18, 13, 14, 16 };

        if (C > 0 && C < 33)
        {
            if (CarteCoul(C) == jeu_CoulAtout)
            {
                return tabrangdecoul[CarteVal(C)];

            }
            else
            {
                return tabrangtoutescoul[CarteVal(C)];
            }
        }
        return 0;
    }

    public static int CarteCoul(int C)
    {
        // The suit is the block of eight: cards 1 to 8 are suit 1 and 25 to 32 suit 4, so card 13
        // is suit 2. Out of range gives 0, which matches no trump once one is chosen.
        if (C > 0 && C < 33) { return ((C - 1) / 8) + 1; }
        return 0;
    }

    /// <summary>
    /// Only cards of the trump or led suit compete, so a discard of another suit never wins. Slot i
    /// holds player i + 1's card, and an empty slot (0) never becomes master. Returns 0 when no
    /// slot holds a card. Needs jeu_Carte_PremierePosee and jeu_CoulAtout set for this trick.
    /// </summary>
    public static int JoueurMaitrePlis() //Renvoie le Joueur maitre du pli
    {
        int i = 0;
        int Num = 0;
        int CarteReference = 0;
        int RangCarteReference = 0;
        int MaitreJoueurEnCours = 0;

        for (i = 0; i < 4; i++)
        {
            Num = jeu_Plis_Encours[i];
            if (Num > 0 && Num < 33) //Verifie Existence Carte en cours
            {
                if(CarteCoul(Num)== jeu_CoulAtout || CarteCoul(Num)== CarteCoul(jeu_Carte_PremierePosee))
                {
                    CarteReference = CarteRang(Num); //On compare les cartes entre elles pour monter à l'atout si il y a des plis
                }
                else
                {
                    CarteReference=0; //on degage cette carte.
                }
            }
            if (CarteReference > RangCarteReference) 
            {
                MaitreJoueurEnCours = i + 1; //Renvoyer le Joueur et pas l'index de la carte paiz la carte renvoyee !!!!!
                RangCarteReference = CarteReference;
            }
        }
        return MaitreJoueurEnCours;
    }


    /// <summary>
    /// Same scan as JoueurMaitrePlis, but returns the card ID; 0 when the trick is empty.
    /// </summary>
    public static int CarteMaitrePlis() //Renvoie l'id de la carte card ayant la  plus forte Valeur du pli ou le Fort atout
    {
        int i = 0;
        int CarteCourante = 0;
        int CarteMaitrePliParJoueur = 0;
        int CarteReference = 0;
        int RangCarteReference = 0;

        for (i = 0; i < 4; i++)
        {
            CarteCourante = jeu_Plis_Encours[i];

            if (CarteCourante > 0 && CarteCourante < 33) //Verifie Existence Carte en cours
            {
                if(CarteCoul(CarteCourante)== jeu_CoulAtout || CarteCoul(CarteCourante)== CarteCoul(jeu_Carte_PremierePosee))
                {
                    CarteReference = CarteRang(CarteCourante); //On compare les cartes entre elles pour monter à l'atout si il y a des plis
                }
                else
                {
                    CarteReference=0; //on degage cette carte.
                }
            }
            if (CarteReference > RangCarteReference) 
            {
                CarteMaitrePliParJoueur = CarteCourante;   // CARTE  RENVOYEE
                RangCarteReference = CarteReference;
            }
        }
        return CarteMaitrePliParJoueur;
    }


    /// <summary>
    /// Returns false for a player or suit outside 1 to 4.
    /// </summary>
    public static bool MainACoul(int JNum, int coul) //regarde et renvoie si le joueur JNum possade cette couleur
    {
        if (JNum > 0 && JNum < 5 && coul > 0 && coul < 5)
        {
            List<int> tabmain = RenvoieTableauMain(JNum);
            foreach (var val in tabmain) // on passe en revue ce qui est possedé validit les couleurs, n'affecte pas la main du joueur
            {
                if (CarteCoul(val) == coul)
                    return true;
            }
        }
        return false;

    }

    /// <summary>
    /// Returns the trick winner only when the winning card is a trump on a plain lead; otherwise
    /// -1, including when trump was led.
    /// </summary>
    public static int Numero_JoueurQuiaCoupeEtEstMaitre()
    {
        /// ON ETUDIE SI UN joueur a coupé et apour la premiere fois a ce tour du pli, si cest le cas ca nous donne le joueur qui a coupé
        int joueurmaitre = -1;
        int Joueurnum = JoueurMaitrePlis();
        int Carte = CarteMaitrePlis();
        int CoulDeCarte = CarteCoul(jeu_Carte_PremierePosee);


        if (CarteCoul(Carte) == jeu_CoulAtout && jeu_CoulAtout != CoulDeCarte) // si couleur demandee atout ... c'est noarmal on a deja coupe
        {
            joueurmaitre = Joueurnum;
        }

        return joueurmaitre;// on renvoie -1 si il n'ya pas de couper
    }


    /// <summary>
    /// Tries point values from 0 upward and returns the first card found; among equal points, hand
    /// order decides. coul 0 accepts any suit. Returns -1 when nothing matches.
    /// </summary>
    public static int Numero_Carte_DePlusFaibleValeur_Dans_Main(List<int> main, int coul)
    {
        /// faible valeur ett faible point dans la main 
        int tot = main.Count;
        int carterenvoyee = -1;
        for (var j = 0; j < 21; j++)
        {
            for (var i=0; i< tot; i++)
            {
                int num = main[i];
                
            if(coul==0 && Belote.CartePts(num) == j)
                {
                    return num;
                }                
                if (Belote.CartePts(num) == j && coul == Belote.CarteCoul(num))
                {
                    return num;
                }
            }
        }
        return carterenvoyee;
    }


    /// <summary>
    /// The suit of the first master non-trump card decides where to discard. If there is none, C1
    /// is -1, its suit is 0, and the lowest card of any suit is taken. Returns -1 when nothing
    /// qualifies.
    /// </summary>
    public static int Numero_Carte_A_Defausser_A_Autre_Couleur_SurPartenaire(List<int> mainTemp, int CouleurDemandee, int Coup)
    {
        int C1;
        int C11;
        int CofferteAppel = 0;
        int CPoints = 0;
        int CStandard = 0;
        string strtempo;

        int CarteJouableSIPartenaireMaitreDePli =-1;
        
        C1 = Numero_Carte_Maitre_Dans_Main(mainTemp, 0);
        

        CStandard = Numero_Carte_DePlusFaibleValeur_Dans_Main(mainTemp, CarteCoul(C1));
        C11 = 0;

        strtempo = "- Numero_Carte_A_Defausser_A_Autre_Couleur_SurPartenaire MainJouable=" + mainTemp + "\n";
        if(Coup==3)
        { 
            if (CarteJouableSIPartenaireMaitreDePli <=0 && CStandard > 0)
            {
                strtempo = strtempo + "Coup 3   : Fait un appel a " + CoulStr(CarteCoul(CStandard));
                CarteJouableSIPartenaireMaitreDePli = CStandard; // Carte a fournir--> DEFAUSSE DE Joueur 1 !!!!
            }

            if (CarteJouableSIPartenaireMaitreDePli <=0 && CofferteAppel > 0)
            {
                strtempo = strtempo + "Coup 3   : Se défausse a couleur " + CoulStr(CarteCoul(CofferteAppel));
                CarteJouableSIPartenaireMaitreDePli = CofferteAppel; // Carte a fournir--> DEFAUSSE DE Joueur 1 !!!!
            }
        }

        if(Coup==4)
        { 
            if (CarteJouableSIPartenaireMaitreDePli <=0 && C11 > 0)
            {
                strtempo = strtempo + "Coup 4   : Se défausse d'un 10 de couleur "+CoulStr(CarteCoul(C11));
                CarteJouableSIPartenaireMaitreDePli = C11; // Carte a fournir--> DEFAUSSE DE Joueur 1 !!!!
            }
            if (CarteJouableSIPartenaireMaitreDePli <=0 && CPoints > 0)
            {
                strtempo = strtempo + "Coup 4   : Se défausse de certains points a couleur "+CoulStr(CarteCoul(CPoints));
                CarteJouableSIPartenaireMaitreDePli = CPoints; // Carte a fournir--> DEFAUSSE DE Joueur 1 !!!!
            }

        }
        return CarteJouableSIPartenaireMaitreDePli;
    }



    /// <summary>
    /// Like the lowest-value search, but only cards worth at most ValMax points qualify.
    /// </summary>
    public static int Numero_Carte_DePlusValeur_Max_Dans_Main(List<int> main, int coul, int ValMax)
    {
        /// faible valeur ett faible point dans la main 
        int tot = main.Count;
        int carterenvoyee = -1;
        for (var j = 0; j <= ValMax; j++)
        {
            for (var i = 0; i < tot; i++)
            {

                int num = main[i];
                if (coul == 0 && Belote.CartePts(num) == j)
                {
                    return num;
                }
                if (Belote.CartePts(num) == j && coul == Belote.CarteCoul(num))
                {
                    return num;
                }
            }
        }
        return carterenvoyee;
    }
    public static int Numero_Carte_DePlusFaibleValeur_Dans_MainNonAtout(List<int> main)
    {
        /// renvoie le numero de carte de plus faible valeur dans la main, n'affeete pas la main, CARTE NON ATOUT
        int tot = main.Count;
        int carterenvoyee = -1;
        for (var j = 0; j < 20; j++)
        {
            for (var i = 0; i < tot; i++)
            {
                int num = main[i];
                if (Belote.CarteCoul(num) != Belote.jeu_CoulAtout && Belote.CartePts(num) == j)
                {
                    return num;
                }
            }
        }
        return carterenvoyee;
    }

    /// <summary>
    /// valeur is compared with CartePts, not CarteVal.
    /// </summary>
    public static int Numero_Carte_Valeur_Dans_Main(List<int> main, int coul, int valeur)
    {
        //renvoie le numero de carte egal à la va,eur en parametre, n'affeete pas la main
        // renvoyer cette carte seulement si la couleur est coul
        int tot = main.Count;
        int carterenvoyee = -1;
        for (var i =0; i< tot; i++)
        {
            int num = main[i];
            if (coul == 0 && Belote.CartePts(num) == valeur)
            {
                return num;
            }

            if (Belote.CartePts(num) == valeur && coul == Belote.CarteCoul(num))
            {
                return num;
            }
        }
        return carterenvoyee;
    }

    /// <summary>
    /// coul 0 takes the first master card outside trump; otherwise the first master of that suit.
    /// Returns -1 when none qualifies.
    /// </summary>
    public static int Numero_Carte_Maitre_Dans_Main(List<int> main, int coul)
    {
        //renvoie le numero de la carte MAITRE dans la main, n'affeete pas la main
        //si coul =0 on prends peu importe le couleur . Mais on renvoie pas l'atout, 
        int carterenvoyee = -1;
        for (int i = 0; i < main.Count; i++)
        {
            int num = main[i];
            if (coul == 0 && Belote.Carte_Maitre(num) && Belote.CarteCoul(num) != Belote.jeu_CoulAtout)
            {
                carterenvoyee = num;
                break;
            }
            if (coul > 0 && Belote.Carte_Maitre(num) && Belote.CarteCoul(num) == coul)
            {
                carterenvoyee = num;
                break;
            }
        }
        return carterenvoyee;
    }
    

    /// <summary>
    /// Starts at 2 points, so master cards worth nothing are never returned; the lowest points come
    /// first.
    /// </summary>
    public static int Numero_Carte_Maitre_JusteAuDessus_Dans_Main(List<int> main, int coul)
    {
        int carterenvoyee = -1;
        for (int j = 2; j < 21; j++)
        {
            for (int i = 0; i < main.Count; i++)
            {
                int num = main[i];
                if (Belote.Carte_Maitre(num) && Belote.CarteCoul(num) == coul && Belote.CartePts(num) == j) // LORSQUE LA GARDE SE SCINDE
                {
                    return num;
                }
            }
        }
        return carterenvoyee;
    }

    public static int PositionDansMainCarteNumero(int JNum, int Valeur) //renvoie la position de cette carte dans la main n'affeete pas la main
    {
        if (JNum > 0 && JNum < 5)
        {
            var tabmain = RenvoieTableauMain(JNum);

            for (int i = 0; i < tabmain.Count; i++)
            {
                if (tabmain[i] == Valeur) return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Looks only at the collected piles, so cards in the current trick do not count as passed yet.
    /// </summary>
    public static bool CarteEstPassee(int Num) //renvoie true si la carte est passee
    {
        bool Passee = false;

        if (Num > 0 && Num < 33)
        {
            foreach (var item in jeu_Cartes_Ramassees_Eux)
            {
                if(item == Num) {Passee= true;}
            }             
            foreach (var item in jeu_Cartes_Ramassees_Nous)
            {
                if(item == Num) {Passee= true;}
            }             

            return Passee;//renvoie true si la carte est passee sinon renvoie false
        }
         return Passee;

    }
    /// <summary>
    /// Counts the trumps that are neither collected, on the table nor in this player's hand. With 3
    /// collected, 1 on the table and 2 in hand, 8 - 3 - 1 - 2 = 2. Call it before AjoutePliDansPile
    /// or after PlisEnCoursVide; otherwise the current trick's trumps are counted twice.
    /// </summary>
    public static int AtoutsEncoreDehors(int Joueur) //Renvoie le nombre d'atouts encore en jeu pour joueur
    {
         int nouspasseAtoutscompte = 0; //atouts nous
        int euxpasseAtoutscompte = 0; //atouts eux

        var tab = Belote.RenvoieTableauMain(Joueur) ;                            //Tableau des atouts du joueur              
        int Atoutrestdejoueur =0;            //Combien d'atouts reste au joueur


        foreach (var item in jeu_Cartes_Ramassees_Eux)
        {
            if (Belote.CarteCoul(item) == jeu_CoulAtout) //Des Atout en plus de ceux distribues en meme temps
            {
                euxpasseAtoutscompte = euxpasseAtoutscompte + 1;
            }
        }
        foreach (var item in jeu_Cartes_Ramassees_Nous)
        {
            if (Belote.CarteCoul(item) == jeu_CoulAtout) //Des Atout en plus de ceux distribues en meme temps
            {
                nouspasseAtoutscompte = nouspasseAtoutscompte + 1;
            }
        }

        foreach (var item in jeu_Plis_Encours)
        {
            if (Belote.CarteCoul(item) == jeu_CoulAtout)//Des Atout en plus de ceux distribues en meme temps
            {
                nouspasseAtoutscompte = nouspasseAtoutscompte + 1;
            }
        }

        foreach (var item in tab)                          
        {
            if (Belote.CarteCoul(item) == jeu_CoulAtout )
            {
                Atoutrestdejoueur= Atoutrestdejoueur + 1;
            }
        }

        return 8 - nouspasseAtoutscompte - euxpasseAtoutscompte -Atoutrestdejoueur;
    }

    /// <summary>
    /// A card is master when every higher-ranked card of its suit is in the collected piles. Cards
    /// in hands, this player's own included, and cards on the table still count as out. An
    /// out-of-range card matches no suit and gives true.
    /// </summary>
    public static bool Carte_Maitre(int carte) //Renvoie la maitrise de la carte en parametre 
    {
        bool carteMaitre = true;
        //solution a partir du rang de la carte el verifier dans c'est une couleur et si c'est deja passee
        //tester toutes les cartes du jeu SAUF LA CARTE EN QUESTION
        for (var i = 1; i < 33; i++)
        {
            if(Belote.CarteCoul(i)== Belote.CarteCoul(carte) && Belote.CarteRang(i)> Belote.CarteRang(carte) && CarteEstPassee(i) == false ) // il y a une Carte plus forte
            {
                carteMaitre = false;
                break;             
            }
        }
        return carteMaitre;
    }
    /// <summary>
    /// Only a higher card of the same suit as CarteDem counts; trumping a plain card is not
    /// considered. Returns false for an out-of-range player or card, including the 0 an empty trick
    /// gives.
    /// </summary>
    public static bool PeutMonter(int JNum, int CarteDem) //retourne true si le joueur JNum peux monter sur la carte dem (carte demamndee)
    {
        if (JNum > 0 && JNum < 5 && CarteDem > 0 && CarteDem < 33)
        {
            //I-on cherche a monter a l'atout le plus fort
            foreach (var item in RenvoieTableauMain(JNum))
            {
                if (CarteCoul(item) == CarteCoul(CarteDem) && CarteRang(item) > CarteRang(CarteDem)) { return true; } //true = peut monter
            }
        }
        else
        {
            return false;
        }
        return false; //false = pas capable de monter

    }

    /// <summary>
    /// Returns 0 for any number outside 1 to 4.
    /// </summary>
    public static int Partenaire(int Joueur) //renvoi le partenaire de Joueur
    {
        switch (Joueur)
        {
            case 1: return 3;
            case 2: return 4;
            case 3: return 1;
            case 4: return 2;

            default: return 0;
        }

    }

    /// <summary>
    /// Only writes to the log; no game state changes.
    /// </summary>
    public static void AnalyseCarteJoueeJ1POurSavoirSiAppel(int CarteChoisie)
    {
        //On verifie si par cette action , il attire l'attention sur un de ses atouts ou une maitrise (PMB !)
        //Calcul si Partenaire est maitre

        bool PartenaireMaitre = false;
        bool CarteChoisieDifferenteDeCouleurDemandee = false;


        int CouleurCarteChoisie = CarteCoul(CarteChoisie);
        var MaPropreMain = RenvoieTableauMain_UniquementCartesJouables(1);
        if (JoueurMaitrePlis() == 3) {PartenaireMaitre=true;}
 
         int CouleurCarteDemandee = CarteCoul(jeu_Carte_PremierePosee);
     
         int NumCartePossedeeMaitreAutreQueAtout = Numero_Carte_Maitre_Dans_Main(MaPropreMain, CouleurCarteChoisie);
        if (CartePts(NumCartePossedeeMaitreAutreQueAtout) < 4) {NumCartePossedeeMaitreAutreQueAtout = 0;} //prends pas le 10 lol
        if (NumCartePossedeeMaitreAutreQueAtout == CarteChoisie) {NumCartePossedeeMaitreAutreQueAtout = 0;} //prends pas la carte maitre seul
        
        int ConsiderationCouleurMaitresseRestante = CarteCoul(NumCartePossedeeMaitreAutreQueAtout);
        
         //si couleurdifferente de couleurdemanddee , a la main
        if (CouleurCarteDemandee != ConsiderationCouleurMaitresseRestante ) {CarteChoisieDifferenteDeCouleurDemandee=true;} //on peut faire appel mais SEULEMENT ICI


///On regarde maintenant si ON peut faire un appel a une couleur  ======================================================================================
        
         UnityEngine.Debug.Log("Joueur 1 voudrait faire un Appel a "+CoulStr(ConsiderationCouleurMaitresseRestante)+" PartenaireMaitre" + PartenaireMaitre+ " NumCartePossedeeMaitreAutreQueAtout "+ CarteStr(NumCartePossedeeMaitreAutreQueAtout)+ " DifferentDeCouleurdemandee "+ CarteChoisieDifferenteDeCouleurDemandee+"\n");

        
        if ((PartenaireMaitre) && (NumCartePossedeeMaitreAutreQueAtout >4) && (CarteChoisieDifferenteDeCouleurDemandee)) //si le jeu de Joueur1 à cette couleur (confirmé) on fait appel a cette couleur
        {
            UnityEngine.Debug.Log("- Joueur _ Décision : Joueur 1 fait un Appel a "+CoulStr(ConsiderationCouleurMaitresseRestante)+ "\n");
        }

    }

    /// <summary>
    /// Returns an empty string when the card at CarteIndex may be played, otherwise the rule it
    /// breaks. The lead (jeu_Coup 1) is always free. CarteIndex must be a valid index into the
    /// player's hand, and the hand is not changed.
    /// </summary>
    public static string Testjoueur(int Joueur, int CarteIndex) //Vérife si le joueur peux jouer 
    {
        var MainJoueur = RenvoieTableauMain(Joueur);

        if (jeu_Coup == 1)
        {
            return "";
        }

        int Partenaire = Belote.Partenaire(Joueur);

        /// Tests de drapeaux
        bool Avecmonter = false;
        bool AvecouperEtMonter = false;
        bool Avecouper = false;
        bool Avecfournir = false;
        bool Avecfournirintraitable = false;
        string st = "";
        {
            int CarteChoisieparJoueur = MainJoueur[CarteIndex];
            int IdCarteDemandee = jeu_Carte_PremierePosee;

            int CouleurChoisie = Belote.CarteCoul(CarteChoisieparJoueur); //Couleur de la carte choisie
            int CouleurDemandee = Belote.CarteCoul(IdCarteDemandee); //Carte de reference

            bool JeMonte = Belote.PeutMonter(Joueur, Belote.CarteMaitrePlis());//Verification si le joueur peux monter

            // Playing neither the led suit nor trump while holding trump, with the partner not
            // master, breaks the duty to trump. This is cleared below if the hand holds the led
            // suit.
            if(CouleurDemandee != CouleurChoisie && JoueurMaitrePlis() != Partenaire && MainACoul(Joueur,jeu_CoulAtout) && jeu_CoulAtout!=CouleurChoisie ) //Dans Main beloteRefaite
            {
                Avecouper = true;
           
            }

            // Trumping under the winning trump. If the hand holds a higher trump, this is the
            // couper-et-monter fault; otherwise the small-trump flag is set.
            if(MainACoul(Joueur,jeu_CoulAtout) && !MainACoul(Joueur,CouleurDemandee) && jeu_CoulAtout == CouleurChoisie  && CarteRang(CarteChoisieparJoueur) < CarteRang(Belote.CarteMaitrePlis()) && JoueurMaitrePlis() != Partenaire  ) // On l'Atout choisi a ete reclame a ce tour !  FORCE A COUPER !!  OK
            {
                if (JeMonte == true) // et que je peux monter je peux pas faire une faute !
                {
                   AvecouperEtMonter = true;
                   
                }
                else
                {
                    Avecfournirintraitable = true;
                }
            }



            // Trump was led and a lower trump played while the hand could beat the master trump.
            if(MainACoul(Joueur,jeu_CoulAtout) && CouleurDemandee == jeu_CoulAtout && jeu_CoulAtout == CouleurChoisie && JeMonte == true  && CarteRang(CarteChoisieparJoueur) < Belote.CarteRang(Belote.CarteMaitrePlis() ) )
            {

                Avecmonter= true;
                
            }

            // Holding the led suit overrides the duty to trump, so playing another suit is a
            // fournir fault, not a couper one.
            if (MainACoul(Joueur,CouleurDemandee) && CouleurDemandee != CouleurChoisie)
            {
                Avecouper = false;
                Avecfournir = true;
            }


            // Messages are assigned in this order, so when several flags are set the later one
            // wins.
            if(Avecfournir  ) 
            {
                st = "Vous devez fournir la couleur demandée";
            }
            if(Avecouper)
            {
                st = "Vous devez couper";
            }
            if(AvecouperEtMonter)
            {
                st = "Vous devez Couper et monter à l'atout";

            }
            if(Avecmonter)
            {
                st = "Vous devez monter à l'atout";
            }
            if(Avecfournirintraitable   ) 
            {
                st = "Vous devez fournir un petit atout";
            }
            if(!Avecmonter && !AvecouperEtMonter && !Avecouper && !Avecfournir)
            {
                st="";
            }
        }

        return st; // on envoie ce qui est en consideration pour pouvoir jouer
        // cette fonction ne retire PAS la carte de la main du joueur
    }

    /// <summary>
    /// Every suit in the hand is listed once, trump included, in first-seen order.
    /// </summary>
    public static List<int>  RenvoieTableauCouleurAutreQueAtoutDansMain(int[] main)
    {
        List<int> ListeCouleurs = new List<int>();

        for (int i = 0; i < main.Length; i++)
        {
            int coul = CarteCoul(main[i]);

            if (!ListeCouleurs.Contains(coul))
            {
                ListeCouleurs.Add(coul);
            }
        }

        return ListeCouleurs;
    }

    /// <summary>
    /// Builds a new list of the cards Testjoueur accepts; on the lead that is the whole hand.
    /// </summary>
    public static List<int>  RenvoieTableauMain_UniquementCartesJouables(int Joueur)
    {
        // On roule ici la fonction Testjoueur qui donne une carte ou pas
        // la valeur ensuite est enregistree dans main2
        var main = RenvoieTableauMain(Joueur);
        List<int> main2 = new List<int>();


        string str = ""; //renvoie "" si la carte est jouable
        string st= "- Fonction Garde_Cartes jouables de Joueur" +Joueur + "\n";


        for (int i = 0; i < main.Count; i++) //Difference avec mainpourjoueur =1 et Rendufinal= 2 on elimine directement les cartes interdites grace à la fonction test joueur
        {

             str = Testjoueur(Joueur, i);
             
            if(str =="")// a ce stade la carte est jouable , on l'enregistre en retour
            {
                main2.Add(main[i]);
                st = st + "Garde_Carte jouable : " + CarteStr(main[i]) + " car  c'est une carte jouable \n";
            }else{
                st = st + "Garde pas_ Carte non jouable: " + CarteStr(main[i]) + " car " + str + "\n";
            }
        }
        return main2;


    }



    public static int IAChoisiCarteAJouer(int Joueur)
    {
        return IA.GetCarteAjouer(Joueur);
    }

    /// <summary>
    /// Sorts player 1's hand only. Each suit list below ends with the trump suit, and cards are
    /// gathered by ascending rank, then written back in reverse. The hand therefore shows trump
    /// first and each suit from its highest rank down.
    /// </summary>
    public static void Main_OrdonneJeu()
    {
        int i = 0;
        int num = 0;
        int TailleMain = Belote.Joueur_Main1.Count;


        int CarreauN = 1;
        int CoeurN = 2;
        int PiqueN = 3;
        int TrefleN = 4;

        int[] colors = new int[4];
        int[] colors_Trefle = { CarreauN, PiqueN, CoeurN, TrefleN };
        int[] colors_Carreau = { PiqueN, CoeurN, TrefleN, CarreauN };
        int[] colors_Coeur = { PiqueN, CarreauN, TrefleN, CoeurN };
        int[] colors_Pique = { CoeurN, TrefleN, CarreauN, PiqueN };
        int[] colors_AutoUni = { CarreauN, PiqueN, CoeurN, TrefleN };

        if (jeu_CoulAtout == 0)
        {
            colors = colors_AutoUni;
        }
        if (jeu_CoulAtout == CarreauN)
        {
            colors = colors_Carreau;
        }
        if (jeu_CoulAtout == CoeurN)
        {
            colors = colors_Coeur;
        }
        if (jeu_CoulAtout == PiqueN)
        {
            colors = colors_Pique;
        }
        if (jeu_CoulAtout == TrefleN)
        {
            colors = colors_Trefle;
        }

        // Holds at most eight cards, one full hand.
        var memory = new int[8];

        for (i = 1; i < 5; i++)
        {
            int coul = colors[i - 1];


            // Ranks go up to 18, so 20 passes cover them all.
            for (int prio = 0; prio < 20; prio++)
            {
                for (int numin = 0; numin < TailleMain; numin++)
                {
                    int valeurdecarte = Joueur_Main1[numin];

                    if (valeurdecarte > 0 && valeurdecarte < 33 && CarteCoul(valeurdecarte) == coul)
                    {
                        if (CarteRang(valeurdecarte) == prio)
                        {


                            memory[num] = valeurdecarte;
                            num++;
                            // Zeroing a taken card keeps it from being matched again at a later
                            // prio; the hand is rewritten in full below.
                            Joueur_Main1[numin] = 0;             //We mark that the card has been considered
                        }
                    }
                }
            }
        }


        for (i = 0; i < TailleMain; i++)
        {
            Joueur_Main1[TailleMain - 1 - i] = memory[i];
        }
    }

    /// <summary>
    /// Resets jeu_CoulAtout, then sets it when the player takes. Returns the player in that case
    /// and 0 otherwise. A score must exceed Level, 40.
    /// </summary>
    public static int ChoisiSiPrends(int Joueur, int Tour)
    {
        jeu_CoulAtout = 0;

        int CoulcarteProposee = CarteCoul(jeu_CarteProposee); // 1 2 3 or 4
        int Level =40;
        string st ="";
        int val =0;

        st = st + "Ici on est  sur ChoisiSiPrends Joueur "+Joueur.ToString() +" Tour "+ Tour.ToString()+ "  \n";



        if (Tour == 1)
        {
            val= EvaluePriseAvecAtout(Joueur, CoulcarteProposee);
            st = st + " A la couleur proposee " + CoulStr(CoulcarteProposee) + " evalue son jeu à " + val.ToString() + " sur " + Level.ToString() + "\n";

            if (val > Level)
            {
                jeu_CoulAtout = CoulcarteProposee; // first round of trump
            }
        }

        int BestColor =0;
        int BestValue =0;

        // Second round: the proposed card's suit is excluded and the best of the other three wins.
        // On a tie the lower suit number stays, as only a strictly larger value replaces it.
        if (Tour == 2)
        {
            for (int i = 1; i < 5; i++)
            {

                if (i !=CoulcarteProposee)
                {
                    val = EvaluePriseAvecAtout(Joueur, i);
                    st = st + " A la couleur au choix " + CoulStr(i) + " evalue son jeu à " + val.ToString() + " sur " + Level.ToString() + "\n";

                    if (val > BestValue)
                    {
                        BestValue = val;
                        BestColor = i;
                    }
               }
            }

            if (BestValue > Level)
            {
                jeu_CoulAtout = BestColor;  //Second Round of trump
            }

            st = st + "Meilleur option de couleur " + CoulStr(BestColor) + "\n";
        }




        if (jeu_CoulAtout > 0)//prend
        {
            st = st + "<color=green> Joueur: " + Joueur + " prends au tour " + Tour + " la carte " + CarteStr(jeu_CarteProposee) + "  atout: " + CoulStr(jeu_CoulAtout) + "</COLOR>";
            Debug.Log(st);
            return Joueur;
        }
        else
        {
            st = st + " joueur: " + Joueur + " prends pas </COLOR>";
            Debug.Log(st);
            return 0;  //Personne ne prends
        }
    }

    /// <summary>
    /// Scores the hand plus the proposed card, as if the player had received it. With the trump
    /// Valet (25), the trump Neuf (15) and a plain As (11), the base is 51, already above 40.
    /// </summary>
    public static int EvaluePriseAvecAtout(int Joueur, int CoulAtout)
    {
        int carte;


        ///en cas de belote On ajoute... cela ne changera rien au calcul de la prise cat cest le même atout ! 
        int BonusPissee = 5; // Avoir une couleur blanche (bonus a six
        int BonusBelote = 12;  //Avoir cette belote
        int BonusFourAtouts = 10;

        int BonusCinqAtouts = 20;
        int BonusDeuxAs = 5;
        int BonusTroisAs = 10;


        //////////PRISE///////
        int total = 0;
        string st = "";
        var tab = Belote.RenvoieTableauMain(Joueur);
        List <int> maintemps = new List<int>();

        st = st + "Debut Evaluation du jeu du joueur : " + Joueur + " à l''atout " + Belote.CoulStr(CoulAtout) + "\n";
        
        for (int i =0; i<tab.Count; i++)
        {
            carte = tab[i];
            maintemps.Add(carte);// On stocke uniquement pour calcul nombre d'atouts
            total = total  + CarteNotePourPrise(carte, CoulAtout);
            st = st + "Compte " + CarteStr(carte) + " :--> "+ total+" \n";
        }

        maintemps.Add(jeu_CarteProposee);//On compte l'atout dans la calcul
        total = total + CarteNotePourPrise(jeu_CarteProposee, CoulAtout);
        st = st + "Compte carte proposee " + CarteStr(jeu_CarteProposee) + " :--> "+total+" \n";
        st = st + "Evaluation de base avec atout "+CoulStr(CoulAtout)+ ": " + total + " \n";

        // Extra for the player receiving the deal.
        if (Joueur == Belote.jeu_JoueurRecevantLaDonne)
        {
            total = total + BonusPissee;
            st = st + "Bonus Sous pissée \n";
        }

        if (BeloteDansjeu(maintemps, CoulAtout) == true)
        {
            total = total + BonusBelote;
            st = st + "Bonus Belote \n";
        }
        int compteAtout = 0;
        foreach (var item in maintemps)
        {
            if (Belote.CarteCoul(item) == CoulAtout)
            {
                compteAtout = compteAtout + 1;
            }
        }

        // Only exactly four or exactly five trumps earn a bonus; six or more earn none.
        if (compteAtout == 4)
        {
            total = total + BonusFourAtouts;
            st = st + "Bonus 4 atouts \n";
        }

        if (compteAtout == 5)
        {
            total = total + BonusCinqAtouts;
            st = st + "Bonus 5 atouts \n";
        }

        int compteAs = 0;
        foreach (var item in maintemps)
        {
            // Aces are worth 11 in both point tables, so this counts aces of every suit whatever
            // jeu_CoulAtout holds.
            if (Belote.CartePts(item) == 11)
            {
                compteAs = compteAs + 1;
            }
        }

        if (compteAs == 2)
        {
            total = total + BonusDeuxAs;
            st = st + "Bonus 2 as \n";
        }

        if (compteAs ==3)
        {
            total = total + BonusTroisAs;
            st = st + "Bonus 3 as \n";
        }
        UnityEngine.Debug.Log("Evaluation complémentaire : \n"+st);

        return total;
    }




    /// <summary>
    /// Needs at least one element, since index 0 seeds the maximum.
    /// </summary>
    public static int MaxValueInArray(int[] intArray)
    {
        int maxValue = intArray[0];
        for (int i = 1; i < intArray.Length; i++)
        {
            if (intArray[i] > maxValue)
            {
                maxValue = intArray[i];
            }
        }
        return maxValue;
    }




    public static string AfficheEnTexteContenuMain(List<int> main)
    {
       // affiche le contenu de main 
       string str = "Main = ";
        for (int i = 0; i < main.Count; i++)
        {
            str = str + "- "+ CarteStr(main[i]) + "\n ";
        }
        return str;
    }

    public static int CarteNotePourPrise(int C, int CoulAtout) //Renvoie la note de la carte pour la prise
    {
        //                           0, 1, 2, 3, 4, 5, 6, 7
        int[] tabptstoutescoul = {  0, 0, 0, 4, 0, 0, 0, 11};
        // Indexed by CarteVal - 1. In the candidate trump suit the Valet (25) and Neuf (15)
        // dominate; outside it only the Dix (4) and As (11) score.
        int[] tabptsdecoul = {      8, 8, 15, 10, 25, 8, 8, 10};     

        if (C > 0 && C < 33)
        {
            if (CarteCoul(C) == CoulAtout)
            {
                return tabptsdecoul[CarteVal(C) - 1];
            }
            else
            {
                return tabptstoutescoul[CarteVal(C) - 1];
            }
        }
        else
        {
            Debug.Log("<color=pink>Erreur Fonction ClassBelote CartePts</color>");
        }
        return 0;
    }
}
