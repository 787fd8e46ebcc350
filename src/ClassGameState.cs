using System;
using UnityEngine;

/* -------------------- */
/*directive d'exclusion */
/* -------------------- */
#pragma warning disable 0168
#pragma warning disable 0219

[Serializable]
public class ClassGameState
{
    /// <summary>
    /// The order of the members matters only as an enum. The transitions are driven by
    /// ChangeGameState and not by these ordinal values.
    /// </summary>
    public enum PhaseType
    {
        Phase_Stop,
        Phase_NouvelleMene,
        Phase_PartieFinie,
        Phase_DonneFinie,
        Phase_PlaceLescartesJoueur_1,
        Phase_PlaceLescartesJoueur_1ApresChoixAtout,
        Phase_Distribue_5,
        Phase_InterrogationJoueur1,
        Phase_AttenteReponseInterrogationJoueur1,
        Phase_ChoisiQuiPrend,
        Phase_Distribue_3,
        Phase_Annonces,
        Phase_Choisis_Carte_Joueur1,
        Phase_JeuEncours,
        Phase_RammassePlis,
        Phase_MontrePlis,
        Phase_Erreur


    }// end PhaseType{

    // Objet de la scène du jeu qui reçoit les messages
    private GameObject GamePrincipale;

    // Variable globale permetant la gestion des phases du jeu.
    public static PhaseType jeu_PhaseType = PhaseType.Phase_Stop;
    //
    // Constructeur avec Phase_Stop au départ du jeu. (Start du jeu principal)
    // La méthode Start avec la partie réelle du jeu utilise entre autre cette
    // variable jeu_PhaseType.
    public ClassGameState()
    {
        jeu_PhaseType = PhaseType.Phase_Stop;

    }// end public ClassGameState()
    //
    // Plusieurs Valeurs sont possibles c'est une liste d'attributs les valeurs
    // ici prises des envoient des messages vers Game_Principale.cs
    // Il y a un envoie vers Game_Principale.cs des instructions à réaliser.
    public virtual void ChangeGameState()
    {
        // On trouve la scene du jeu
        GamePrincipale = GameObject.Find("SceneJeu");
        
        // If jeu_PhaseType = Phase_Stop appele la fonction  GameInterruptionDePartieEncours 
        // du Game_Principale.cs pour la phase d'attente
        if (jeu_PhaseType == PhaseType.Phase_Stop)
        {
            // Interruption de la partie en cours
            Debug.Log("<color=blue>Game Manager --> Phase  Stoppé</color>");
            GamePrincipale.SendMessage("GameInterruptionDePartieEncours");
            return;
        }

        if (jeu_PhaseType == PhaseType.Phase_NouvelleMene)
        {
            // Si on lance une nouvelle mene (donne) 
            Debug.Log("<color=blue>Game Manager --> Phase Nouvelle mène</color>");
            GamePrincipale.SendMessage("GameNouvelleDonne");
            return;
        }

        if (jeu_PhaseType == PhaseType.Phase_Distribue_5)
        {
            Debug.Log("<color=blue>Game Manager --> Phase Distribue 5 cartes</color>");
            GamePrincipale.SendMessage("GameDistribue5CartesSurJoueurs");
            // The next phase is stored but not run. The next call to ChangeGameState or
            // SetGameState performs it, so the 5-card deal and showing J1's cards need two
            // separate triggers.
            jeu_PhaseType = PhaseType.Phase_PlaceLescartesJoueur_1;
            return;
        }

        if (jeu_PhaseType == PhaseType.Phase_PlaceLescartesJoueur_1)
        {
            Debug.Log("<color=blue>Game Manager --> Phase Montre Les 5 cartes du J1</color>");
            GamePrincipale.SendMessage("GamePlace5cartesJ1");
            jeu_PhaseType = PhaseType.Phase_ChoisiQuiPrend;
            return;
        }

        // This phase does not advance by itself. The receiver of GameChoisiPreneur has to set the
        // next phase.
        if (jeu_PhaseType == PhaseType.Phase_ChoisiQuiPrend)
        {
            Debug.Log("<color=blue>Game Manager --> Phase Choisi le preneur</color>");
            GamePrincipale.SendMessage("GameChoisiPreneur");
            return;
        }

        if (jeu_PhaseType == PhaseType.Phase_Distribue_3)
        {
            Debug.Log("<color=blue>Game Manager --> Phase Distribue 3</color>");
            GamePrincipale.SendMessage("GameDistribue3CartesSurJoueurs");
            jeu_PhaseType = PhaseType.Phase_PlaceLescartesJoueur_1ApresChoixAtout;
            return;

        }

        if (jeu_PhaseType == PhaseType.Phase_PlaceLescartesJoueur_1ApresChoixAtout)
        {
            Debug.Log("<color=blue>Game Manager --> Phase Montre Les 3 cartes du J1</color>");
            GamePrincipale.SendMessage("GamePlace3cartesJ1");
            jeu_PhaseType = PhaseType.Phase_JeuEncours;
            return;
        }

        if (jeu_PhaseType == PhaseType.Phase_JeuEncours)
        {
            Debug.Log("<color=blue>Game Manager --> Phase jeu en Cours</color>");
            GamePrincipale.SendMessage("GamejeuEncours");
            return;
        }

        if (jeu_PhaseType == PhaseType.Phase_RammassePlis)
        {
            Debug.Log("<color=blue>Game Manager --> Phase jeu Ramasse pli</color>");
            GamePrincipale.SendMessage("GameRamassePlis");
            return;
        }

        if (jeu_PhaseType == PhaseType.Phase_DonneFinie)
        {
            Debug.Log("<color=blue>Game Manager --> Phase Fin de la Mene (Donne finie)</color>");
            GamePrincipale.SendMessage("GameMeneFinie");
            return;
        }

        // Phase_PartieFinie only logs and sends no message. Phases that have no branch here, such
        // as the interrogation phases, Annonces, MontrePlis and Erreur, do nothing at all.
        if (jeu_PhaseType == PhaseType.Phase_PartieFinie)
        {
            Debug.Log("<color=blue>Game Manager --> Phase Fin de la partie </color>");
        }




    }// end ChangeGameState()
    //
    // 
    public virtual PhaseType GetGameState()
    {
        return jeu_PhaseType;

    }// end GetGameState()
    //
    // Methode springboard pour la gestion finale de jeu_PhaseType
    // pour la commande globale du jeu.
    public virtual void SetGameState(PhaseType PhT)
    {        
        // While the game is stopped, only Phase_NouvelleMene can restart it. Every other request
        // is ignored, and ChangeGameState is not called.
        if (jeu_PhaseType == PhaseType.Phase_Stop && PhT != PhaseType.Phase_NouvelleMene) {
            Debug.Log("Sur Game Manager SetGameState mais partie Stoppée");
            return;
        }

        jeu_PhaseType = PhT;
        ChangeGameState();

    }// end SetGameState

  
}// end  ClassGameState
