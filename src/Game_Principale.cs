/*
 * Runs a four-seat Belote table in a Unity scene as a chain of coroutines, one per phase: new
 * game, new deal, dealing five cards, bidding, dealing the rest, playing a trick, collecting it
 * and closing the deal. Each phase ends by writing the next phase into the shared static
 * ClassGameState, and after its waits each phase checks for Phase_Stop so a running phase can be
 * abandoned. Hands, pile, scores and options are static members of the Belote class brought in by
 * the static using. The 3D cards and UI panels are found by name and driven through SendMessage.
 * Player preferences are read into those members at start-up and written back to PlayerPrefs on
 * quit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using static Belote;                //  pour acceder a la class Belote

[Serializable]
public class Game_Principale : MonoBehaviour
{

	/// <summary>
	/// Static and shared by every phase coroutine; each one reads it after a wait and stops early
	/// if it holds Phase_Stop, and most of them end by setting the next phase.
	/// </summary>
	public static ClassGameState Gm = new ClassGameState ();

	public Animator animat;
	/// <summary>
	/// GameProposeCoupJoueur1 polls this every frame until it is non-null, reads the card value
	/// from it, then sets it back to null so the next trick waits for a fresh click. Being static,
	/// it can be assigned without a reference to this component.
	/// </summary>
	public static GameObject CarteClickee;

	public virtual void update ()
	{
	}

	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine; GameInit is started without being awaited,
	/// so the two-second wait here does not delay it.
	/// </summary>
	public virtual IEnumerator Start ()
	{
		StartCoroutine (GameInit ());
		yield return new WaitForSeconds (2);
	}

	public virtual void GameInterruptionDePartieEncours ()
	{
		// StopCoroutine with a string only stops coroutines that were started by name, which is
		// how both of these are started in this class.
		StopCoroutine ("GameProposeCoupJoueur1");
		StopCoroutine ("GameProposePriseJoueur1");

		GameObject Obj1 = GameObject.Find ("Panel-Prends1");
		GameObject Obj2 = GameObject.Find ("Panel-Prends2");

		Obj1.SendMessage ("HidePanel");

		Obj2.SendMessage ("HidePanel");

		Debug.Log ("Partie interrompue par joueur"); 


	}

	public virtual IEnumerator GameNouvellePartie ()
	{
		// When a game is running it is first switched to Phase_Stop, and the 8-second wait gives
		// running phases time to reach their Phase_Stop checks and exit; the longest waits in this
		// class are 8 seconds.
		if (Gm.GetGameState () != ClassGameState.PhaseType.Phase_Stop) {
			Gm.SetGameState (ClassGameState.PhaseType.Phase_Stop);
			Debug.Log ("*Jeu en mode stoppé");
			yield return new WaitForSeconds (8);
			
		}

		
		Debug.Log ("*Jeu en mode nouvelle partie");
		// Random.Range with ints excludes the upper bound, so the first dealer is a seat from 1 to
		// 4.
		jeu_DonneurEnCours = UnityEngine.Random.Range (1, 5);
		CreationDuPaquet ();
		jeu_MeneNum = 0;
		jeu_PtsEnLitige = 0;
		jeu_PtsGlobalNous = 0;
		jeu_PtsGlobalEux = 0;
		Melange ();
		// Scales every WaitForSeconds in this class: with the default speed of 2, an 8-second wait
		// lasts 4 real seconds.
		Time.timeScale = jeu_Speed;
		GameObject PanelScore = GameObject.Find ("Panel-Score");
		PanelScore.SendMessage ("ScoreColumnClear");
		Gm.SetGameState (ClassGameState.PhaseType.Phase_NouvelleMene);
	}

	public virtual IEnumerator GameNouvelleDonne ()
	{
		// GameChoisiPreneur subtracts one again when nobody takes, so a redealt hand keeps the
		// same number.
		jeu_MeneNum = jeu_MeneNum + 1;
		yield return new WaitForSeconds (3);
		Debug.Log ("<color=blue> Nouvelle donne ! Numéro " + jeu_MeneNum.ToString () + " </color>");
		AvanceDonneur ();
		jeu_Preneur = 0;
		jeu_ResultatPartieTexte.Clear ();
		jeu_BeloteAnnonceeParJoueurNum = 0;
		jeu_TourNum = 0;
	
		if (jeu_MelangeAchaqueDonne == true) {
			Melange ();
		}
		Coupe ();
		MainsVide ();
		PlisEnCoursVide ();
		Jeu_Cartes_RamasseesVide ();
		// Not awaited: the sync flips the cards at once and stacks them after 2.1 seconds, which
		// is before the 3-second wait below ends and the five-card deal begins.
		StartCoroutine (GameSyncroniseLePaquetAvecLaClasseBelote ());
		yield return new WaitForSeconds (3);
		if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
			yield break;
		}
		Gm.SetGameState (ClassGameState.PhaseType.Phase_Distribue_5);

		yield return new WaitForSeconds (8);
		Gm.SetGameState (ClassGameState.PhaseType.Phase_PlaceLescartesJoueur_1);
		Gm.SetGameState (ClassGameState.PhaseType.Phase_ChoisiQuiPrend);
	}

	public virtual IEnumerator GameInit ()
	{
		GameChargementDesPreferencesJoueur ();
		GameFabricationDesCartes ();
		yield return new WaitForSeconds (2);
		yield return new WaitForSeconds (2);
	}

	/// <summary>
	/// Plays one trick of four cards, starting with jeu_JoueurEnCours and advancing the seat after
	/// each card; jeu_TourNum counts the tricks of the deal.
	/// </summary>
	public virtual IEnumerator GamejeuEncours ()
	{

		// The Belote class, imported with using static, supplies the helpers used here, such as
		// CarteStr and JoueCarte.
		Debug.Log (CarteStr (1) + "  " + CarteRang (1) + "    " + CarteStr (2) + "  " + CarteRang (2));
		jeu_Coup = 0;
		jeu_TourNum = jeu_TourNum + 1;
		while (jeu_Coup < 4) {
			yield return new WaitForSeconds (1.5f);
			if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
				yield break;
			}
			jeu_Coup = jeu_Coup + 1;
			Debug.Log ("<color=red>*******  COUP: " + jeu_Coup.ToString () + "   ---   JOUEUR QUI JOUE: " + jeu_JoueurEnCours.ToString () + " *****************</color>");
			// Only a Normal game waits for the human at seat 1; in any other game type the AI
			// chooses for every seat, seat 1 included.
			if (jeu_JoueurEnCours == 1 && Jeu_PartieType == PartieType.Gt_Normal) {
				// Started by name so GameInterruptionDePartieEncours can stop it by name; yielding
				// on it makes this loop wait for the click.
				yield return StartCoroutine ("GameProposeCoupJoueur1");
				AnalyseCarteJoueeJ1POurSavoirSiAppel (jeu_Carte_Choisie);
			} else {
				jeu_Carte_Choisie = IAChoisiCarteAJouer (jeu_JoueurEnCours);
			}
			Debug.Log ("<color=red>Carte choisie " + CarteStr (jeu_Carte_Choisie) + "</color>");
			// Passes the card's order in the trick, from 1 to 4, to the current seat's arrival
			// marker before the card is sent there.
			PositionneHauteurArriveeCarteJoueeSurTable ();
		
			GameObject Carte = GameGetCarteobject (jeu_Carte_Choisie);

			if (jeu_JoueurEnCours == 1) {
				Carte.SendMessage ("JoueCarteJoueur1");
			} else {
				Carte.SendMessage ("JoueCarteDepuisPosition", jeu_JoueurEnCours);
			}

			// The first card of the trick is stored as the lead card.
			if (jeu_Coup == 1) {
				jeu_Carte_PremierePosee = jeu_Carte_Choisie;
			}

			// The ReBelote test comes before the Belote test on purpose: if the order were
			// swapped, the card that records the announcer would then match the ReBelote test in
			// the same pass and show both messages.
			if (JoueCarteRoiOuDameBelote (jeu_Carte_Choisie) == true) {
				if (jeu_BeloteAnnonceeParJoueurNum == jeu_JoueurEnCours) {					
					GameAnnimMessageJoueur (jeu_JoueurEnCours, "ReBelote");					
				}
				if (BeloteDansjeu (RenvoieTableauMain (jeu_JoueurEnCours), jeu_CoulAtout) == true && jeu_BeloteAnnonceeParJoueurNum == 0) {
					jeu_BeloteAnnonceeParJoueurNum = jeu_JoueurEnCours;
					GameAnnimMessageJoueur (jeu_JoueurEnCours, "Belote");
				}
			}
			// Called after the Belote test, so BeloteDansjeu reads the hand as it was before this
			// card went through JoueCarte.
			JoueCarte (jeu_JoueurEnCours, jeu_Carte_Choisie);
			AvanceJoueurEnCours ();
		}
		yield return new WaitForSeconds (3);
		// Once the trick is complete, player 1's cards are laid out again, the four arrival
		// markers are reset, and control passes to trick collection.
		GameAfficheCartesJ1 ();
		ReninitArriveeCarteJoueeSurTable ();
		Gm.SetGameState (ClassGameState.PhaseType.Phase_RammassePlis);
	}

	public virtual IEnumerator GameProposeCoupJoueur1 ()
	{
		bool sortie = false;
		while (sortie == false) {
			if (CarteClickee != null) {
				sortie = true;
			}
			yield return null;
		}
		// The clicked object's first child carries the Carte3DObjet that holds the card number.
		jeu_Carte_Choisie = CarteClickee.transform.GetChild (0).GetComponent<Carte3DObjet> ().RenvoieValeurCarte ();
		Debug.Log ("Carte joueur 1 envoyee . CarteChoisie :" + CarteStr (jeu_Carte_Choisie));
		CarteClickee = null;
		
	}

	/// <summary>
	/// Round 1 asks take or pass on the suit of the proposed card; round 2 lets player 1 name any
	/// suit or pass.
	/// </summary>
	public virtual IEnumerator GameProposePriseJoueur1 (int tour)
	{
		bool sortie = false;
		// Tour 1
		if (tour == 1) {
			GameObject Panel_Interface1 = GameObject.Find ("Panel-Prends1");
			UI_PanelPrends1 PanelPrends1 = Panel_Interface1.GetComponent<UI_PanelPrends1> ();
			Panel_Interface1.SendMessage ("ShowPanel");
			while (sortie == false) {
				yield return null;
				// Both flags are cleared after they are read so the panel starts clean the next
				// time it opens.
				if (PanelPrends1.Prends == true || PanelPrends1.PrendsPas == true) {
					if (PanelPrends1.Prends == true) {
						jeu_Preneur = 1;
						jeu_CoulAtout = CarteCoul (jeu_CarteProposee);
						Debug.Log ("Preneur est joueur UN apres click dans la fenetre");
					}
					if (PanelPrends1.PrendsPas == true) {
						Debug.Log ("Joueur UN n'a pas pris apres click ");
					}
					
					PanelPrends1.Prends = false;
					PanelPrends1.PrendsPas = false;
					sortie = true;
				}
			}
			Panel_Interface1.SendMessage ("HidePanel");
		}
		// Tour 2
		if (tour == 2) {
			GameObject Panel_Interface2 = GameObject.Find ("Panel-Prends2");
			UI_PanelPrends2 PanelPrends2 = Panel_Interface2.GetComponent<UI_PanelPrends2> ();
			
			Panel_Interface2.SendMessage ("ShowPanel", CarteCoul (jeu_CarteProposee));
			
			// 0 means no click yet; 1 to 4 are the suits as mapped below, and 5 means pass.
			// Clicking Pique, for example, gives 3, which becomes jeu_CoulAtout. If several flags
			// are set in one frame, the last one tested wins, so a pass overrides a suit.
			int atout = 0;
			while (atout == 0) {
				yield return null;
				if (PanelPrends2.PrendsACoeur == true) {
					atout = 2;
				}
				
				if (PanelPrends2.PrendsACarreau == true) {
					atout = 1;
				}
				
				if (PanelPrends2.PrendsAPique == true) {
					atout = 3;
				}
				
				if (PanelPrends2.PrendsATrefle == true) {
					atout = 4;
				}
				
				if (PanelPrends2.PrendsPas == true) {
					atout = 5;
				}
				
				// All five flags are cleared every frame, including frames with no click, so a
				// click counts in the frame it is seen or not at all.
				PanelPrends2.PrendsPas = false;
				PanelPrends2.PrendsACoeur = false;
				PanelPrends2.PrendsACarreau = false;
				PanelPrends2.PrendsAPique = false;
				PanelPrends2.PrendsATrefle = false;
			}
			// Only the suit codes 1 to 4 make player 1 the taker; a pass leaves jeu_Preneur at 0.
			if (atout > 0 && atout < 5) {
				jeu_Preneur = 1;
				jeu_CoulAtout = atout;
				Debug.Log ("Preneur est joueur UN 2nd tour apres click dans la fenetre, Atout " + CoulStr (jeu_CoulAtout));
			}
			Panel_Interface2.SendMessage ("HidePanel");
		}
	}

	/// <summary>
	/// Ends a deal: piles are rebuilt, the deal is scored, the scores are shown, and the next phase
	/// is either a new deal or the end of the game.
	/// </summary>
	public virtual IEnumerator GameMeneFinie ()
	{
		bool Fini = false;
		ReconstruitPiles ();
		yield return new WaitForSeconds (4);
		if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
			yield break;
		}
		CalculePointsFinauxRealises ();
		Debug.Log ("Score final nous : " + jeu_PtsGlobalNous.ToString () + " eux : " + jeu_PtsGlobalEux.ToString ());
		GameObject PanelScore = GameObject.Find ("Panel-Score");
		PanelScore.SendMessage ("ScoreTextPointsFinMeneClear");
		// Called after the panel text is cleared and before GameAfficheScores is started, so a win
		// or loss line comes first in the text.
		Fini = GameVerifieSiFinDePartie ();
		// Not awaited; the phase change below can happen while the score panel is still waiting
		// for its button.
		StartCoroutine (GameAfficheScores ());
		// GameAfficheScores reads jeu_CoulAtout before its first yield, and StartCoroutine runs it
		// up to that point at once, so it still shows this deal's trump before the reset.
		jeu_CoulAtout = 0;
		if (jeu_MontreScoreFindeMene == true) {
			yield return new WaitForSeconds (8);
		}
		if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
			yield break;
		}
		if (Fini == true) {
			Gm.SetGameState (ClassGameState.PhaseType.Phase_PartieFinie);
		} else {
			Gm.SetGameState (ClassGameState.PhaseType.Phase_NouvelleMene);
		}
	}

	/// <summary>
	/// Two ways to end a game. When the deal count equals jeu_MeneMaxPourGagnerPartie, the game
	/// ends whatever the score. Otherwise it ends once either side reaches
	/// jeu_PointsPourGagnerPartie. With a threshold of 1000, for example, scores of 1010 to 980 end
	/// the game as a win. A tie still ends the game but adds neither message.
	/// </summary>
	public virtual bool GameVerifieSiFinDePartie ()
	{
		bool GagneNous = false;
		bool PerduNous = false;
		bool Fini = false;
		// An equality test, so this branch applies only on the deal whose number matches the
		// limit.
		if (jeu_MeneMaxPourGagnerPartie == jeu_MeneNum) {
			if (jeu_PtsGlobalNous > jeu_PtsGlobalEux) {
				GagneNous = true;
			}
			if (jeu_PtsGlobalEux > jeu_PtsGlobalNous) {
				PerduNous = true;
			}
			Fini = true;
		} else {
			if (jeu_PtsGlobalNous >= jeu_PointsPourGagnerPartie) {
				Fini = true;
				
			}
			if (jeu_PtsGlobalEux >= jeu_PointsPourGagnerPartie) {
				Fini = true;
			}

			if (Fini == true){
				if (jeu_PtsGlobalNous > jeu_PtsGlobalEux) {
					GagneNous = true;
				}
				if (jeu_PtsGlobalEux > jeu_PtsGlobalNous) {
					PerduNous = true;
				}
			}
		}
		
		GameObject ObjP = GameObject.Find ("Panel-Score");
		if (GagneNous == true) {
			ObjP.SendMessage ("ScoreTextPointsFinMeneAdd", "Partie finie nous avons gagné");
		}
		if (PerduNous == true) {
			ObjP.SendMessage ("ScoreTextPointsFinMeneAdd", "Partie finie nous avons perdu");
		}
		
		return Fini;
	}

	public virtual IEnumerator GameAfficheScores ()
	{
		GameObject PanelScore = GameObject.Find ("Panel-Score");
		// Indexed by jeu_Preneur: seats 1 and 3 show "Nous", seats 2 and 4 show "Eux", and index 0
		// gives an empty name.
		string[] preneurstr = new string[]{ "", "Nous", "Eux", "Nous", "Eux" };
		string PtsMene = "(+ " + jeu_MenePointsNous.ToString () + ") = " + jeu_PtsGlobalNous.ToString ();
		string PtsMeneEux = "(+ " + jeu_MenePointsEux.ToString () + ") = " + jeu_PtsGlobalEux.ToString ();

		if (jeu_MontreScoreFindeMene == true) {
			PanelScore.SendMessage ("ShowPanel");
		}
		PanelScore.SendMessage ("ScoreColumnAddNous", PtsMene);
		PanelScore.SendMessage ("ScoreColumnAddEux", PtsMeneEux);
		PanelScore.SendMessage ("ScoreTextPointsFinMeneAdd", "Mène Numéro : " + jeu_MeneNum.ToString ());
		PanelScore.SendMessage ("ScoreTextPointsFinMeneAdd", "Preneur : " + preneurstr [jeu_Preneur]);
		PanelScore.SendMessage ("ScoreTextPointsFinMeneAdd", "Atout   : " + CoulStr (jeu_CoulAtout));
		PanelScore.SendMessage ("ScoreTextPointsFinMeneAdd", "Points réalisés :");
		// jeu_ResultatPartieTexte is cleared at the start of each deal, so only this deal's lines
		// are listed.
		foreach (string itemnom in jeu_ResultatPartieTexte) {
			PanelScore.SendMessage ("ScoreTextPointsFinMeneAdd", itemnom);
		}
		bool sortie = false;

		while (sortie == false) {
			

			yield return null;

			// Automatic mode leaves after 8 seconds without waiting for the modal button.
			if (Jeu_PartieType == PartieType.Gt_Automatique) {
				yield return new WaitForSeconds (8);
				sortie = true;
			}
			UI_PanelScore PanelScore_Class = PanelScore.GetComponent<UI_PanelScore> ();

			// The component is fetched again every frame and its button flag is only read here,
			// never reset.
			if (PanelScore_Class.ModalButtonClicked == true) {
				sortie = true;
			}
			
		}
		if (jeu_MontreScoreFindeMene == true) {
			PanelScore.SendMessage ("HidePanel");
		}

		
	}

	/// <summary>
	/// Picks the arrival marker of the seat that is playing now.
	/// </summary>
	public virtual void PositionneHauteurArriveeCarteJoueeSurTable ()
	{
		GameObject Arrivee = null;
		switch (jeu_JoueurEnCours) {
		case 1:
			Arrivee = GameObject.Find ("P1Arrivee");
			break;
		case 2:
			Arrivee = GameObject.Find ("P2Arrivee");
			break;
		case 3:
			Arrivee = GameObject.Find ("P3Arrivee");
			break;
		case 4:
			Arrivee = GameObject.Find ("P4Arrivee");
			break;
		}
		Arrivee.SendMessage ("RegleHauteurpourJoueur", jeu_Coup);
	}

	/// <summary>
	/// All four markers are reset, whatever seat played last.
	/// </summary>
	public virtual void ReninitArriveeCarteJoueeSurTable ()
	{		
		GameObject P1Arrivee = GameObject.Find ("P1Arrivee");
		P1Arrivee.SendMessage ("ReplacePArriveeAOrigine", jeu_JoueurEnCours);
		GameObject P2Arrivee = GameObject.Find ("P2Arrivee");
		P2Arrivee.SendMessage ("ReplacePArriveeAOrigine", jeu_JoueurEnCours);
		GameObject P3Arrivee = GameObject.Find ("P3Arrivee");
		P3Arrivee.SendMessage ("ReplacePArriveeAOrigine", jeu_JoueurEnCours);
		GameObject P4Arrivee = GameObject.Find ("P4Arrivee");
		P4Arrivee.SendMessage ("ReplacePArriveeAOrigine", jeu_JoueurEnCours);
	}

	/// <summary>
	/// Gathers the trick in two steps. All four cards move together to the winner's arrival marker;
	/// after one second they move one by one, 0.2 seconds apart, to the winner's seat position. The
	/// trick is then added to the winner's pile and scored. jeu_Plis_Encours must hold the four
	/// cards at indices 0 to 3.
	/// </summary>
	public virtual IEnumerator GameRamassePlis ()
	{
		int JoueurMaitre = JoueurMaitrePlis ();
		GameObject CibleDest = null;
		GameObject CibleArriv = null;
		switch (JoueurMaitre) {
		case 1:
			CibleArriv = GameObject.Find ("P1Arrivee");
			CibleDest = GameObject.Find ("P1Position");
			break;
		case 2:
			CibleArriv = GameObject.Find ("P2Arrivee");
			CibleDest = GameObject.Find ("P2Position");
			break;
		case 3:
			CibleArriv = GameObject.Find ("P3Arrivee");
			CibleDest = GameObject.Find ("P3Position");
			break;
		case 4:
			CibleArriv = GameObject.Find ("P4Arrivee");
			CibleDest = GameObject.Find ("P4Position");
			break;
		}
		int NumCarte = 0;
		for (int z = 0; z < 4; z++) {
			NumCarte = jeu_Plis_Encours [z];
			GameObject CarteObjet = GameGetCarteobject (NumCarte);
			CarteObjet.SendMessage ("RamasseCarteSurCible", CibleArriv.transform.position);
		}
		yield return new WaitForSeconds (1);

		for (int z = 0; z < 4; z++) {
			NumCarte = jeu_Plis_Encours [z];
			GameObject CarteObjet = GameGetCarteobject (NumCarte);
			yield return new WaitForSeconds (0.2f);
			CarteObjet.SendMessage ("RamasseCarteSurCible", CibleDest.transform.position);
		}
		AjoutePliDansPile (JoueurMaitre);
		yield return new WaitForSeconds (1);
		CompteLesPoints ();
		// The winner leads the next trick; JoueurMaitrePlis was read at the start, before the
		// trick is emptied below.
		jeu_JoueurEnCours = JoueurMaitre;
		PlisEnCoursVide ();
		Debug.Log ("**++***Tour numéro " + jeu_TourNum.ToString () + " sur 8");
		// jeu_TourNum goes up by one per trick in GamejeuEncours, so 8 means all 32 cards have
		// been played.
		if (jeu_TourNum == 8) {
			Gm.SetGameState (ClassGameState.PhaseType.Phase_DonneFinie);
		} else {
			Gm.SetGameState (ClassGameState.PhaseType.Phase_JeuEncours);
		}
	}

	/// <summary>
	/// Bidding runs two rounds of four turns each, advancing jeu_JoueurRecevantLaDonne every turn.
	/// Once someone takes, the remaining turns still advance the seat but ask nobody.
	/// </summary>
	public virtual IEnumerator GameChoisiPreneur ()
	{
		Debug.Log ("Recherche Preneur");
		yield return new WaitForSeconds (2);
		jeu_Preneur = 0;
		int Tour = 1;
		int TourDeprise = 0;
		
		while (Tour < 3) {
			int B = 1;
			while (B < 5) {
				AvanceJoueurRecevantLaDonne ();
				if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
					yield break;
				}
				if (jeu_Preneur == 0) {			
					yield return new WaitForSeconds (2);
					if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
						yield break;
					}
					if (jeu_JoueurRecevantLaDonne == 1 && Jeu_PartieType == PartieType.Gt_Normal) {
						yield return StartCoroutine ("GameProposePriseJoueur1", Tour);
					} else {
						// For an AI seat the return value becomes the taker; for player 1,
						// GameProposePriseJoueur1 sets jeu_Preneur itself.
						jeu_Preneur = ChoisiSiPrends (jeu_JoueurRecevantLaDonne, Tour);
					}
					if (jeu_Preneur > 0) {
						GameAnnimMessageJoueur (jeu_JoueurRecevantLaDonne, "Prends");
					} else {
						TourDeprise = Tour;
						if (Tour == 1 && jeu_Preneur == 0) {
							GameAnnimMessageJoueur (jeu_JoueurRecevantLaDonne, "Passe");
						}
						if (Tour == 2 && jeu_Preneur == 0) {
							GameAnnimMessageJoueur (jeu_JoueurRecevantLaDonne, "Passe");
						}
					}
				}
				B = B + 1;
			}
			Tour = Tour + 1;
		}
		
		yield return new WaitForSeconds (2);			
		if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
			yield break;
		}
		if (jeu_Preneur == 0) {

			print ("Personne n'a pris apres deux tours");
			yield return new WaitForSeconds (2);
			// Undoes the increment from GameNouvelleDonne, because a deal where everyone passed is
			// dealt again under the same number.
			jeu_MeneNum = jeu_MeneNum - 1;
			if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
				yield break;
			}
			Gm.SetGameState (ClassGameState.PhaseType.Phase_NouvelleMene);
		}
		if (jeu_Preneur > 0) {
			Debug.Log ("Le preneur est le joueur " + jeu_Preneur.ToString () + " au tour " + TourDeprise.ToString ());
			// Phase_Distribue_3 deals the remaining cards once a taker exists.
			Gm.SetGameState (ClassGameState.PhaseType.Phase_Distribue_3);
		}
	}

	/// <summary>
	/// Shows the text mesh chosen by texte at the seat's position, moves it for one second toward a
	/// point near the arrival marker, and moves it back after a one-second delay. A texte other
	/// than the four known values leaves TexAnimer null.
	/// </summary>
	public virtual void GameAnnimMessageJoueur (int joueurNum, string texte)
	{
		GameObject OPasse = GameObject.Find ("TexPasse");
		GameObject OPrends = GameObject.Find ("TexPrends");
		GameObject OBelote = GameObject.Find ("TexBelote");
		GameObject OReBelote = GameObject.Find ("TexReBelote");
		GameObject TexAnimer = null;
		if (texte == "Passe") {
			TexAnimer = OPasse;
		}
		if (texte == "Prends") {
			TexAnimer = OPrends;
		}
		if (texte == "Belote") {
			TexAnimer = OBelote;
		}
		if (texte == "ReBelote") {
			TexAnimer = OReBelote;
		}
		GameObject Pos_Fin = null;
		GameObject Pos_Depart = null;
		switch (joueurNum) {
		case 1:
			Pos_Fin = GameObject.Find ("P1Arrivee");
			Pos_Depart = GameObject.Find ("P1Position");
			break;
		case 2:
			Pos_Fin = GameObject.Find ("P2Arrivee");
			Pos_Depart = GameObject.Find ("P2Position");
			break;
		case 3:
			Pos_Fin = GameObject.Find ("P3Arrivee");
			Pos_Depart = GameObject.Find ("P3Position");
			break;
		case 4:
			Pos_Fin = GameObject.Find ("P4Arrivee");
			Pos_Depart = GameObject.Find ("P4Position");
			
			break;
		}
		
		TexAnimer.GetComponent<MeshRenderer> ().enabled = true;
		TexAnimer.transform.position = Pos_Depart.transform.position;
		// The point is one unit left of the arrival marker and two units further in z. A marker at
		// (3, 0, 5), for example, gives (2, 0, 7).
		Vector3 Pos_Intermediaire = new Vector3 (Pos_Fin.transform.position.x - 1, Pos_Fin.transform.position.y, Pos_Fin.transform.position.z + 2);
		iTween.MoveTo (TexAnimer, iTween.Hash ("position", Pos_Intermediaire, "easeType", "easeInOutExpo", "loopType", "none", "time", 1));
		iTween.MoveTo (TexAnimer, iTween.Hash ("position", Pos_Depart.transform.position, "easeType", "easeInOutExpo", "loopType", "none", "time", 1, "delay", 1));
		// Two seconds covers both one-second moves; RendinvisibleLesTextes then hides all four
		// texts, not just the one shown.
		Invoke ("RendinvisibleLesTextes", 2);
	}

	public virtual void RendinvisibleLesTextes ()
	{
		GameObject OPasse = GameObject.Find ("TexPasse");
		GameObject OPrends = GameObject.Find ("TexPrends");
		GameObject OBelote = GameObject.Find ("TexBelote");
		GameObject OReBelote = GameObject.Find ("TexReBelote");
		OPasse.GetComponent<MeshRenderer> ().enabled = false;
		OPrends.GetComponent<MeshRenderer> ().enabled = false;
		OBelote.GetComponent<MeshRenderer> ().enabled = false;
		OReBelote.GetComponent<MeshRenderer> ().enabled = false;
	}

	/// <summary>
	/// Builds the 32 cards, numbered 1 to 32, stacked at heights of 0.04 + 0.02 × n, so card 1 sits
	/// at 0.06 and card 32 at 0.68. Each clone is renamed to "C-n" at once, so the Find on the
	/// default clone name only ever sees the newest one.
	/// </summary>
	public virtual void GameFabricationDesCartes ()
	{
		GameObject Cartefred = (GameObject)Resources.Load ("Prefab/CartePrefab", typeof(GameObject));
		for (int Position = 1; Position < 33; Position++) {
			Vector3 PositionLocal = new Vector3 (0, 0.04f + 0.02f * Position, 4);
			Instantiate (Cartefred, PositionLocal, Quaternion.identity);
			GameObject Obj = GameObject.Find ("CartePrefab(Clone)");
			Obj.name = "C-" + Position.ToString ();
			// The card value goes to the first child, and the face goes to that child's own first
			// child.
			Component CarteÀPlat = Obj.transform.GetChild (0);
			CarteÀPlat.gameObject.SendMessage ("SetValeurcarte", Position);
			GameObject CarteReliefF = CarteÀPlat.transform.GetChild (0).gameObject;
			CarteReliefF.SendMessage ("ModifieFace", Position);
		}
	}

	public virtual GameObject GameGetCarteobject (int num)
	{
		// Returns the child named Carte3DSolrenia under "C-n"; the card messages and the
		// Carte3DObjet component used in this class are on that child.
		GameObject Cartefred = GameObject.Find ("C-" + num.ToString () + "/Carte3DSolrenia");
		return Cartefred;
	}

	public virtual void GameAfficheCartesJ1 ()
	{
		int Pos = 0;
		// Slots are numbered 1, 2, 3 and so on in hand order, so the layout follows the current
		// order of Joueur_Main1.
		foreach (int NumCarte in Joueur_Main1) {
			Pos = Pos + 1;
			GameObject Cartefred = GameGetCarteobject (NumCarte);
			Cartefred.SendMessage ("PlaceCarteSurChevalet", Pos);
		}
	}

	public virtual void GameOrdonne8cartesJ1 ()
	{
		if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
			return;
		}
		// The hand is sorted first so the layout that follows shows it in order.
		Main_OrdonneJeu ();
		GameAfficheCartesJ1 ();
	}

	public virtual void GameOrdonne5cartesJ1 ()
	{
		if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
			return;
		}
		Main_OrdonneJeu ();
		GameAfficheCartesJ1 ();
	}

	public virtual void GamePlace5cartesJ1 ()
	{
		Debug.Log ("Place les 5 cartes :" + Joueur_Main1);
		if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
			return;
		}
		GameAfficheCartesJ1 ();
	}

	public virtual IEnumerator GamePlace3cartesJ1 ()
	{
		// After the second deal player 1 holds eight cards; slots 6 to 8 take list indices 5 to 7,
		// the cards just dealt.
		for (int i = 6; i < 9; i++) {
			if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
				yield break;
			}
			int CarteAplacer = Joueur_Main1 [i - 1];
			GameObject Cartefred = GameGetCarteobject (CarteAplacer);
			Cartefred.SendMessage ("PlaceCarteSurChevalet", i);
		}
		yield return new WaitForSeconds (2.1f);
		GameOrdonne8cartesJ1 ();
		// jeu_JoueurEnCours was set at the end of the three-card deal to the last seat served; one
		// advance gives the seat that leads the first trick.
		AvanceJoueurEnCours ();
		Gm.SetGameState (ClassGameState.PhaseType.Phase_JeuEncours);
	}

	public virtual void GameChangeFaceCarte (int num)
	{
		
		GameObject CarteReliefF = GameObject.Find ("C-12").transform.GetChild (0).transform.GetChild (0).gameObject;
		CarteReliefF.SendMessage ("ModifieFace", 5);
	}

	/// <summary>
	/// The deck sits on the dealer's arrival marker.
	/// </summary>
	public virtual Vector3 GameGetPositionDuPaquet ()
	{
		Debug.Log ("Positionne le paquet face au donneur");  
		GameObject PosArr = null;
		switch (jeu_DonneurEnCours) {
		case 1:
			PosArr = GameObject.Find ("P1Arrivee");
			break;
		case 2:
			PosArr = GameObject.Find ("P2Arrivee");
			break;
		case 3:
			PosArr = GameObject.Find ("P3Arrivee");
			break;
		case 4:
			PosArr = GameObject.Find ("P4Arrivee");
			break;
		}
		return PosArr.transform.position;
	}

	/// <summary>
	/// jeu_Pile is read at indices 1 to 32. All cards are first turned face down, then after 2.1
	/// seconds they are stacked in pile order at 0.04 + 0.02 × position, so position 32 ends on
	/// top, and each card stores its pile position.
	/// </summary>
	public virtual IEnumerator GameSyncroniseLePaquetAvecLaClasseBelote ()
	{
		Vector3 PosPaquet = GameGetPositionDuPaquet ();
		Debug.Log ("Syncronise Le Paquet Avec La Classe Belote");  
		int NumCarte = 0;
		for (int Position = 1; Position < 33; Position++) {
			NumCarte = jeu_Pile [Position];
			GameObject Cartefred = GameGetCarteobject (NumCarte);
			Cartefred.SendMessage ("RetourneCarteFaceVersLebas");
		}
		yield return new WaitForSeconds (2.1f);
		for (int Position = 1; Position < 33; Position++) {
			if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
				yield break;
			}
			NumCarte = jeu_Pile [Position];
			GameObject Cartefred = GameGetCarteobject (NumCarte);
			Vector3 PositionLocal = new Vector3 (PosPaquet.x, 0.04f + 0.02f * Position, PosPaquet.z);
			Cartefred.GetComponent<Carte3DObjet> ().positionDansLaPile = Position;
			Cartefred.SendMessage ("PositioneCarte", PositionLocal);
		}
		yield return new WaitForSeconds (2.1f);
	}

	/// <summary>
	/// Deals 20 cards from the top of the stack, starting with the seat after the dealer: 3 cards
	/// per seat, then 2. Nb counts the cards given to the current seat. Trace: cards 1 to 12 go
	/// three at a time to four seats; at card 13 Nb reaches 4, the seat advances and NbMax drops to
	/// 2, so cards 13 to 20 go two at a time. That makes five cards per seat.
	/// </summary>
	public virtual IEnumerator GameDistribue5CartesSurJoueurs ()
	{
		Vector3 PosPaquet = GameGetPositionDuPaquet ();
		int Nb = 0;
		int NbMax = 3;
		jeu_JoueurRecevantLaDonne = jeu_DonneurEnCours;
		AvanceJoueurRecevantLaDonne ();
		for (int i = 1; i < 21; i++) {
			if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
				yield break;
			}
			Nb = Nb + 1;
			if (Nb > NbMax) {
				AvanceJoueurRecevantLaDonne ();
				Nb = 1;
				if (i > 12) {
					NbMax = 2;
				}
				yield return new WaitForSeconds (0.2f);
			}
			// 33 − i takes pile positions from the top down: i = 1 reads position 32 and i = 20
			// reads position 13.
			int NumCarte = jeu_Pile [33 - i];
			GameObject Cartefred = GameGetCarteobject (NumCarte);
			Cartefred.SendMessage ("DistribueCarte", jeu_JoueurRecevantLaDonne);
			GameSendCartesToMainDansClassBelote (jeu_JoueurRecevantLaDonne, NumCarte);
			Cartefred.SendMessage ("RetourneCarteFaceVersLeHaut");
			yield return new WaitForSeconds (0.2f);
		}
		yield return new WaitForSeconds (2);
		GameOrdonne5cartesJ1 ();
		if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
			yield break;
		}
		// Position 12 is the next card after the 20 dealt; it is raised to 0.44 and turned over as
		// the proposed trump card.
		jeu_CarteProposee = jeu_Pile [12];
		GameObject CarteP = GameGetCarteobject (jeu_CarteProposee);
		CarteP.SendMessage ("PositioneCarte", new Vector3 (PosPaquet.x, 0.44f, PosPaquet.z));
		CarteP.SendMessage ("RetourneCarteAvecAnimation");
		yield return new WaitForSeconds (2f);
		Debug.Log ("<color=green>Atout proposé à Joueur " + jeu_JoueurRecevantLaDonne.ToString () + " Carte : " + jeu_CarteProposee.ToString () + " " + CarteStr (jeu_CarteProposee) + "</color>");
		CarteP.SendMessage ("RetourneCarteFaceVersLeHaut");
	}

	/// <summary>
	/// The taker first receives the proposed card, then cards go out from the seat after
	/// jeu_JoueurRecevantLaDonne: 2 to the taker and 3 to each other seat. That is 11 cards,
	/// leaving every hand with eight.
	/// </summary>
	public virtual IEnumerator GameDistribue3CartesSurJoueurs ()
	{
		// le preneur recopit la carte
		GameObject Cartefred = null;
		int Nb = 0;
		int NbMax = 3;
		int NumCarte = jeu_CarteProposee;
		Cartefred = GameGetCarteobject (NumCarte);
		Cartefred.SendMessage ("DistribueCarte", jeu_Preneur);
		GameSendCartesToMainDansClassBelote (jeu_Preneur, NumCarte);
		yield return new WaitForSeconds (2);
		AvanceJoueurRecevantLaDonne ();
		// Starting at 22 skips 33 − 21 = 12, the slot of the proposed card that was already given;
		// i = 32 reads position 1.
		for (int i = 22; i < 33; i++) {
			if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
				yield break;
			}
			Nb = Nb + 1;
			// NbMax is worked out again for every card from the seat currently receiving, so only
			// the taker's turn stops at two cards.
			if (jeu_JoueurRecevantLaDonne == jeu_Preneur) {
				NbMax = 2;
			} else {
				NbMax = 3;
			}
			if (Nb > NbMax) {
				AvanceJoueurRecevantLaDonne ();
				Nb = 1;
				yield return new WaitForSeconds (0.2f);
			}
			NumCarte = jeu_Pile [33 - i];
			Cartefred = GameGetCarteobject (NumCarte);
			Cartefred.SendMessage ("DistribueCarte", jeu_JoueurRecevantLaDonne);
			GameSendCartesToMainDansClassBelote (jeu_JoueurRecevantLaDonne, NumCarte);
			Cartefred.SendMessage ("RetourneCarteFaceVersLeHaut");
			yield return new WaitForSeconds (0.2f);
		}
		yield return new WaitForSeconds (1f);
		if (Gm.GetGameState () == ClassGameState.PhaseType.Phase_Stop) {
			yield break;
		}
		// The last seat served is stored here; GamePlace3cartesJ1 advances it once to get the
		// first player.
		jeu_JoueurEnCours = jeu_JoueurRecevantLaDonne;
		Gm.SetGameState (ClassGameState.PhaseType.Phase_PlaceLescartesJoueur_1ApresChoixAtout);
	}

	/// <summary>
	/// Seats 1 to 4 map to the four hands; any other number adds nothing.
	/// </summary>
	public virtual void GameSendCartesToMainDansClassBelote (int Joueur, int carte)
	{
		if (Joueur == 1) {
			Joueur_Main1.Add (carte);
		}
		if (Joueur == 2) {
			Joueur_Main2.Add (carte);
		}
		if (Joueur == 3) {
			Joueur_Main3.Add (carte);
		}
		if (Joueur == 4) {
			Joueur_Main4.Add (carte);
		}
	}

	/// <summary>
	/// Returns what Testjoueur gives for the card's index in player 1's hand, or "xxxxx" when the
	/// card is not in that hand.
	/// </summary>
	public virtual string GameVerifieSiCarteEstJouable (int CarteNum)
	{
		List<int> MainJoueur1 = RenvoieTableauMain (1);
		string test = "";
		for (int i = 0; i < MainJoueur1.Count; i++) {
			if (CarteNum == MainJoueur1 [i]) {
				test = Testjoueur (1, i);
			}
		}
		if (MainJoueur1.Contains (CarteNum)) {
			return test;
		} else {
			return "xxxxx";
		}
	}

	/// <summary>
	/// The message stays up for 4 scaled seconds and is then replaced by an empty string.
	/// </summary>
	public virtual IEnumerator GameAfficheMessagePeutOuPasJouer (string S)
	{
		GameObject Interface = GameObject.Find ("Canvas");
		Interface.SendMessage ("EnvoieMessageAJoueur", S);
		yield return new WaitForSeconds (4);
		Interface.SendMessage ("EnvoieMessageAJoueur", "");
	}

	public virtual void GameChargementDesPreferencesJoueur ()
	{
		// Defaults for absent keys: speed 2, shuffle each deal off, sound on, rotation 1,
		// end-of-deal score shown. The flags are stored as 1 or 0.
		jeu_Speed = PlayerPrefs.GetInt ("jeu_Speed", 2);
		jeu_MelangeAchaqueDonne = PlayerPrefs.GetInt ("PanelOptions_SetOnLoadToggleValuejeu_MelangeAchaqueDonne", 0) == 1;
		jeu_SonDuJeu = PlayerPrefs.GetInt ("PanelOptions_SetOnLoadToggleValuejeu_Son", 1) == 1;
		jeu_SensRotation = PlayerPrefs.GetInt ("jeu_SensRotation", 1);
		jeu_MontreScoreFindeMene = PlayerPrefs.GetInt ("jeu_MontreScoreFinMene", 1) == 1;
		
		GameObject Panel_Reglage = GameObject.Find ("Panel-Options");
		// The loaded values are pushed to the options and new-game panels so their controls match
		// the stored settings.
		Panel_Reglage.SendMessage ("PanelOptions_SetOnLoadToggleValueMontreScoreFindeMeneDujeu", jeu_MontreScoreFindeMene);
		Panel_Reglage.SendMessage ("PanelOptions_SetOnLoadToggleValuejeu_Speed", jeu_Speed);
		Panel_Reglage.SendMessage ("PanelOptions_SetOnLoadToggleValuejeu_MelangeAchaqueDonne", jeu_MelangeAchaqueDonne);
		Panel_Reglage.SendMessage ("PanelOptions_SetOnLoadToggleValueSonDujeu", jeu_SonDuJeu);
		GameObject Panel_NewGame = GameObject.Find ("Panel-NewGame");
		Panel_NewGame.SendMessage ("PanelNewGame_SetOnLoadToggleValuejeu_SensRotation", jeu_SensRotation);

	}

	/// <summary>
	/// Uses the same keys as the loading method, so the two methods must change together; Save
	/// writes PlayerPrefs to storage.
	/// </summary>
	public virtual void GameSauvegardeDesPreferencesJoueur ()
	{
		PlayerPrefs.SetInt ("jeu_Speed", jeu_Speed);
		PlayerPrefs.SetInt ("PanelOptions_SetOnLoadToggleValuejeu_MelangeAchaqueDonne", jeu_MelangeAchaqueDonne == true ? 1 : 0);
		PlayerPrefs.SetInt ("PanelOptions_SetOnLoadToggleValuejeu_Son", jeu_SonDuJeu == true ? 1 : 0);
		PlayerPrefs.SetInt ("jeu_SensRotation", jeu_SensRotation);
		PlayerPrefs.SetInt ("jeu_MontreScoreFinMene", jeu_MontreScoreFindeMene == true ? 1 : 0);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Unity calls this before the application quits, so settings changed in the panels persist to
	/// the next launch.
	/// </summary>
	void OnApplicationQuit ()
	{
		Debug.Log ("Application ending and saved after " + Time.time + " seconds");
		GameSauvegardeDesPreferencesJoueur ();
	}
}
