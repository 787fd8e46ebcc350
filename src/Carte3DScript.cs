using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/* -------------------- */
/*directive d'exclusion */
/* -------------------- */
#pragma warning disable 0168
#pragma warning disable 0219

[Serializable]
public class Carte3DfaceScript : MonoBehaviour
{
    // Renderer pour le matériel (Texture de la carte)
    public Renderer rend;
    public float Offy1 = -0.9f;
    public float Offy2;

    /// <summary>
    /// Offy2 takes the field initializer value of Offy1 here, before Unity applies serialized
    /// Inspector values, so a value of Offy1 set in the Inspector is not copied into Offy2.
    /// </summary>
    public Carte3DfaceScript()
    {
        Offy2 = Offy1;
    }

    // Start is called before the first frame update
    public virtual void Start()
    {

    }// end  Start(
    //
    // Met à jour l'affichage de la carte avec la face avant de la carte
    // Cette face représente les 8 ou les 7 cartes de la couleur.
    public virtual void ModifieFace(int num)
    {
        
        int flipY = 0;

        // Détermination de la ligne sur le plateau
        switch ((num - 1) / 8 + 1)
        {
            case 1:
                flipY = 3;
                break;
            case 2:
                flipY = 2;
                break;
            case 3:
                flipY = 1;
                break;
            case 4:
                flipY = 4;
                break;
        }

        // Détermination de la colonne sur le plateau
        int flipX = num % 8 + 4;
        if (flipX == 4)
            flipX = -1;

        // Reading rend.material gives this renderer its own material instance, so the offset
        // changes only this card and not the other cards that share the texture.
        rend = GetComponent<Renderer>();

        // Position du rectangle de la face dans l'image des 32 cartes
        Vector2 OffsetFace = new Vector2(0.146f, 0.102f + Offy1) + new Vector2(0.0711f * flipX, (0.18f + Offy2) * flipY);
        // 0,0711 et 0,18 sont fonctions de la disposition des cartes dans l'image.

        rend.material.SetTextureOffset("_MainTex",OffsetFace);
        
    }// end  ModifieFace()


}//end Carte3DfaceScript class

[Serializable]
public class CameraScript : MonoBehaviour
{
    // End position for the camera to move to
    public Vector3 OriginalPosition;

    // End rotation for the object to rotate to
    public Quaternion OriginalRotation;

    // Holds a reference to the Animator component
    public Animator animat;

    public float ZoomAmount;
    public float MaxToClamp = 10;
    public float ROTSpeed = 10;
    public virtual void Start()
    {

        // Store our start position
        OriginalPosition = transform.position;
        
        // Store our initial rotation
        OriginalRotation = transform.rotation;


    }// end Start()
    public virtual void Update()
    {
        // Invoke is scheduled again on every frame, so each zoom read happens 0.6 s after the
        // frame that queued it, and one call runs per frame once the first delay has passed.
        Invoke("AppelMoletteSourisPOurZoom",0.6f);
    }
    // Fonction appelée par la molette de la souris pour l'utiliser en Zoom
    public void AppelMoletteSourisPOurZoom()
    {
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        ZoomAmount += scroll;
        ZoomAmount = Mathf.Clamp(ZoomAmount, -MaxToClamp, MaxToClamp);
        // The step is capped by what remains before ZoomAmount reaches its limit. For example,
        // with MaxToClamp 10 and ZoomAmount already at 10, translateAmount is 0 and the camera
        // stops moving.
        float translateAmount = Mathf.Min(Mathf.Abs(scroll), MaxToClamp - Mathf.Abs(ZoomAmount));

         // When there is no scroll input, Mathf.Sign(0) returns 1, but translateAmount is 0, so
         // the camera does not move.
         gameObject.transform.Translate(0, 0, translateAmount * ROTSpeed * Mathf.Sign(scroll));

    }
    /// <summary>
    /// Meant to be called when the camera animation finishes. The animator is turned off first so
    /// that it does not write the pose again after the fixed position is set.
    /// </summary>
    public virtual void CameraAnimEnds()
    {
        // Disable the animator component
        animat = (Animator)GetComponent("Animator");
        animat.enabled = false;

        // Set our position/rotation to the original values as there
        // fractional rounding errors with the animations, so the camera
        // ends up being off by some fraction of a pixel.

        // The fixed point is used whatever OriginalPosition holds.
        transform.position = new Vector3(0.34f, 2.94f, -3.5f);

        Debug.Log("Fin de l'animation de la Caméra");
    }// end CameraAnimEnds()
}//End CameraScript class

[Serializable]
public class Carte3DObjet : MonoBehaviour
{
    // Son effets
    public AudioClip SonPoseCarte;
    public AudioClip SonDistCarte;
    public AudioClip SonRamasseCarte;

    // Vars
    private Vector3 target;
    private bool Distribue=false;
    private bool Ramasse=false;
    private bool Bouge=false;

    public Transform Cible;
    private GameObject CarteObjet;
    //
    public int Vitesse;

    private int CartePositionsurJoueur1;

    private float VitesseDeplace = 5;
    private float VitesseTourne = 1;
    private int VitesseIncline = 2;

    private GameObject GameScript;

    public bool CarteVisible = false;
    public Animator anim;

    public int value;

    GameObject lay;

    public Transform CarteEnfant;

    private Color initialColor;
    private Color initialEnfantColor;
    // Curseur
    public Texture2D cursorTexture;
    public Vector2    hotspot = Vector2.zero;
    //
    public Color HoverColor;

    public int positionDansLaPile = 0;
    //
    // Set la valeur de la carte en passant par la carte 3D
    public virtual void SetValeurcarte(int numCarte)
    {
        value = numCarte;

    }// end SetValeurCarte()
    //
    // Renvoi la valeur de la carte passée en classe principale Belote, c'est l'argument numCarte
    // reçu par SetValeurcarte
    public virtual int RenvoieValeurCarte()
    {
        return value;

    }// end RenvoieValeurCarte()
    //
    // Quand l'animation est terminée on 'enlève' l'animateur.
    public virtual void On_AnimationCarteRetourneEnd()
    {
        // Disable the animator component
        anim = (Animator)GetComponent("Animator");
        anim.enabled = false;
    }
    //
    // Place la carte sur le chevalet  METHODE 2
    // Non utilisée
    public virtual void PlaceCarteSurChevaletNonUtilise(int pos)
    {

        GameObject chevalet = GameObject.Find("Chevalet");
        GameObject CarteTMPObjet = gameObject.transform.parent.gameObject;
        // Calcul de la position de la carte sur le chevalet
        Vector3 V3EndPosition = new Vector3(chevalet.transform.position.x - 2 + pos * 0.5f, chevalet.transform.position.y + 2.0f, chevalet.transform.position.z + 0.2f + 0.06f * -pos);
        Vector3 V3Angle = chevalet.transform.eulerAngles;
        CartePositionsurJoueur1 = pos;

        iTween.RotateTo(CarteTMPObjet, iTween.Hash("rotation", V3Angle, "islocal", false, "time", 2));
        iTween.MoveTo(CarteTMPObjet, iTween.Hash("position", V3EndPosition, "movetopath", true, "islocal", true, "time", 0.5f * pos));
    }// end PlaceCarteSurChevaletNonUtilise()
     //
     // Place la carte sur le chevalet  METHODE 1
     // L'aire du chevalet s'étalle en fonction du nombre de carte présente au sol
    public virtual void PlaceCarteSurChevalet(int pos)
    {

        // Chevalet de la main du joueur 1
        int NombreDeCarteDansLeChevalet = Belote.Joueur_Main1.Count;
        GameObject chevalet = GameObject.Find("Chevalet");
        GameObject CarteTMPObjet = gameObject.transform.parent.gameObject;
        //
        float startX = -2 - NombreDeCarteDansLeChevalet - 2;
        float stepX = (2 + NombreDeCarteDansLeChevalet + 2 - startX) / Mathf.Max(1, NombreDeCarteDansLeChevalet - 1);
        float valX = startX + (pos - 1) * stepX;

        // Calcul de la position de la carte sur le chevalet
        Vector3 V3EndPosition1 = new Vector3(chevalet.transform.position.x - 2 + pos * 0.7f, chevalet.transform.position.y + pos * 0.05f, chevalet.transform.position.z);
        Vector3 V3Angle1 = chevalet.transform.eulerAngles;
        float angleY = chevalet.transform.eulerAngles.y;
        V3Angle1.x = chevalet.transform.eulerAngles.x;
        // The fan offset valX is added to both Y and Z, each based on the rack's Y angle. X keeps
        // the rack's own tilt.
        V3Angle1.y = angleY + valX;
        V3Angle1.z = angleY + valX;
        CartePositionsurJoueur1 = pos;

        iTween.RotateTo(CarteTMPObjet, iTween.Hash("rotation", V3Angle1, "islocal", false, "time", 2));
        // The move time grows with pos (0.5 s per slot), so cards arrive one after another from
        // left to right.
        iTween.MoveTo(CarteTMPObjet, iTween.Hash("position", V3EndPosition1, "movetopath", true, "islocal", true, "time", 0.5f * pos));

    }// end PlaceCarteSurChevalet()
    //
    // Fonction pour distribuer la carte pour le joueur 2, 3 ou 4.
    // Il y a un 'miroir' du pli, vers les 3 autres joueurs distants
    public virtual void DistribueCarte(int numJoueur)
    {
        GameObject Cible_ = null;

        int NombreCartesEnMain = Belote.RenvoieTableauMain(numJoueur).Count;
        // Both the X and the Y offsets come from the number of cards already in that player's
        // hand. For example, 7 cards shift the target 7 units along X and 1 unit up along Y,
        // because 7 / 5 is 1.
        int DecalageY = NombreCartesEnMain / 5;

        if (numJoueur == 1)
        {
            Cible_ = GameObject.Find("P1Position");

        }

        if (numJoueur == 2)
        {
            Cible_ = GameObject.Find("P2Position");

        }

        if (numJoueur == 3)
        {
            Cible_ = GameObject.Find("P3Position");

        }

        if (numJoueur == 4)
        {
            Cible_ = GameObject.Find("P4Position");

        }

        // If numJoueur is not between 1 and 4, Cible_ stays null and this line throws.
        UnityEngine.Vector3 v3CibleDist = new Vector3(Cible_.transform.position.x + NombreCartesEnMain, Cible_.transform.position.y + DecalageY, Cible_.transform.position.z);
        DistribueCarteSurCible(v3CibleDist);

        // Pour le joueur 2,3 ou 4 on simule le déplacement des cartes du chevalet
        if (numJoueur != 1)
        {
            // Only players 2 to 4 get the move to their storage spot. The card first flies to the
            // seat and then snaps to storage after a delay.
            StartCoroutine(DeplaceCartesAdversaireSurEmplacementStockage(numJoueur));
        }
    }
    //
    // Deplace la carte virtuelle des joueurs 2,3 et 4 vers l'emplacement de leur
    // chevalet virtuel
    public virtual IEnumerator DeplaceCartesAdversaireSurEmplacementStockage(int numJoueur)
    {
        GameObject CibleDest = null;

        if (numJoueur == 2)
        {
            CibleDest = GameObject.Find("P2PositionStockage");

        }

        if (numJoueur == 3)
        {
            CibleDest = GameObject.Find("P3PositionStockage");

        }

        if (numJoueur == 4)
        {
            CibleDest = GameObject.Find("P4PositionStockage");

        }

        // Attend la fin du déplacement des cartes distribuées
        yield return new WaitForSeconds(1.0F);       

        // This places the card at once, with no animation. numJoueur here is always 2 to 4,
        // because DistribueCarte only starts this coroutine for those players.
        if (numJoueur != 1)
            PositioneCarte(CibleDest.transform.position);

    }
    //
    // Effet sonore, quand on pose une carte sur le sol
    public virtual void JoueSonPoseCarte()
    {
        GetComponent<AudioSource>().PlayOneShot(SonPoseCarte, 0.7f);

    }// end JoueSonPoseCarte()
    //
    // Effet sonore, quand on distribut les 8 cartes sur les joueurs 
    public virtual void JoueSonDistribueCarte()
    {
        GetComponent<AudioSource>().PlayOneShot(SonDistCarte, 0.7f);

    }// end JoueSonDistribueCarte()
    //
    // Effet sonore, quand on rentre les cartes dans les plis interieurs d'un Joueur
    public virtual void JoueSonRamasseCarte()
    {

        GetComponent<AudioSource>().PlayOneShot(SonRamasseCarte, 0.7f);
    }// end JoueSonRamasseCarte()
    //
    // Méthode appelée par Game_Principale pour débuter l'envoi d'une carte positionnée sur un joueur 1,2,3 ou 4 vers 
    // le lieu du pli en cours.
    public virtual void JoueCarteDepuisPosition(int numJoueur)
    {

        GameObject PositionJoueur = null;
        GameObject Arrivee = null;

        // POSITIONNEMENT de la carte en cours
        // On prend le sol correct qui correspond à sa position dans le jeu (le numéro passé en argument)
        if (numJoueur == 1)
        {
            PositionJoueur = GameObject.Find("P1Position");
            // The card is snapped to the seat first so that the lerp toward the Arrivee point
            // always starts from the same spot.
            CarteObjet.transform.position = PositionJoueur.transform.position;

            // C'est la Destination de l'animation
            Arrivee = GameObject.Find("P1Arrivee");
            DeplaceCarteSurCible(Arrivee.transform.position);

        }// end if 

        if (numJoueur == 2)
        {
            PositionJoueur = GameObject.Find("P2Position");
            CarteObjet.transform.position = PositionJoueur.transform.position;

            // C'est la Destination de l'animation
            Arrivee = GameObject.Find("P2Arrivee");
            DeplaceCarteSurCible(Arrivee.transform.position);

        }// end if 

        if (numJoueur == 3)
        {
            PositionJoueur = GameObject.Find("P3Position");
            CarteObjet.transform.position = PositionJoueur.transform.position;

            // C'est la Destination de l'animation
            Arrivee = GameObject.Find("P3Arrivee");
            DeplaceCarteSurCible(Arrivee.transform.position);

        }// end if 

        if (numJoueur == 4)
        {

            PositionJoueur = GameObject.Find("P4Position");
            CarteObjet.transform.position = PositionJoueur.transform.position;

            // C'est la Destination de l'animation
            Arrivee = GameObject.Find("P4Arrivee");
            DeplaceCarteSurCible(Arrivee.transform.position);

        }// end if 

    }// end JoueCarteDepuisPosition()
    //
    // Initialisation de la carte : objet parent, couleurs initiales et scène du jeu
    public virtual void Start()
    {

        // The script sits on a child of the card. All moves and rotations are applied to the
        // parent, so the face and the back move together.
        CarteObjet = this.gameObject.transform.parent.gameObject;
        Bouge = false;
        Ramasse = false;

        HoverColor = Color.yellow;
        initialColor = GetComponent<Renderer>().material.color;
        CarteEnfant = transform.GetChild(0);
        // The starting colours are saved so that OnMouseExit can restore them after the hover
        // highlight.
        initialEnfantColor = CarteEnfant.GetComponent<Renderer>().material.color;
        GameScript = GameObject.Find("SceneJeu");
    }// end Start()
    //
    //
    //    
    public virtual void OnMouseUp()
    {
    
    }// end  OnMouseUp()
    //
    // Animation après l'ouverture de la carte, elle arrive sur le centre du pot
    public virtual IEnumerator JoueCarteJoueur1()
    {
        
        GameObject Cible1Dest = GameObject.Find("P1Arrivee");
        // The arrival point's X and Z Euler angles, in degrees. The 180 on Z gives the face-up turn.
        Vector3 EAngles = new Vector3(Cible1Dest.transform.eulerAngles.x, Cible1Dest.transform.eulerAngles.z, 180.0f);
        iTween.MoveBy(CarteObjet, iTween.Hash("z", -3, "time", 0.5f, "easeType", "easeInBack", "loopType", "none", "delay", 0));
        yield return new WaitForSeconds(0.5f);
        iTween.RotateTo(CarteObjet, EAngles, 3.0f);
        iTween.MoveTo(CarteObjet, iTween.Hash("position", Cible1Dest.transform.position, "movetopath", true, "islocal", true, "time", 3));
        yield return new WaitForSeconds(1.0f);
        JoueSonPoseCarte();
        
    }
    //
    // Survol de la carte de la main du joueur 1 : la carte est surlignée si elle est jouable,
    // un clic gauche la choisit (sauf si un panneau de l'interface est affiché)
    public virtual void OnMouseOver() // La carte de l'objet de la main
    {
        bool AucunPanneauVisible = true;
        if (Belote.jeu_JoueurEnCours == 1)
        {
            bool NewGameVisible = GameObject.Find("Panel-NewGame").GetComponent<UI_PanelNewGame>().visible;
            bool OptionsVisible = GameObject.Find("Panel-Options").GetComponent<UI_PanelOptions>().visible;
            bool EnregistrementVisible = GameObject.Find("Panel-Enregistrement").GetComponent<UI_PanelEnregistrement>().visible;
            bool ScoreVisible = GameObject.Find("Panel-Score").GetComponent<UI_PanelScore>().visible;
            // If any UI panel is open, card selection is blocked so that a click on the panel
            // cannot play a card behind it.
            if (NewGameVisible || OptionsVisible || EnregistrementVisible || ScoreVisible)
            {
                AucunPanneauVisible = false;
            }
        }

        if (Belote.jeu_JoueurEnCours == 1 && AucunPanneauVisible == true)
        {
            string reponse = "";
            // No highlight is shown while the card is still moving toward the table.
            if (Bouge == false)
            {

                Game_Principale GameScript_ = GameScript.GetComponent<Game_Principale>();
                // An empty string means the card may be played. Any other text is the refusal
                // message that is shown to the player.
                reponse = GameScript_.GameVerifieSiCarteEstJouable(value);
                if (reponse == "")
                {
                    CarteEnfant.gameObject.GetComponent<Renderer>().material.color = HoverColor;
                    GetComponent<Renderer>().material.color = HoverColor;
                    Cursor.SetCursor(cursorTexture, hotspot, CursorMode.Auto);
                }

            }// end if (Bouge == false)

            // Mémorise la carte cliquée sur Game_Principale et affiche
            // le message indiquant si elle peut être jouée
            if (Input.GetMouseButtonUp(0))
            {

                Game_Principale GameScript_ = GameScript.GetComponent<Game_Principale>();
                reponse = GameScript_.GameVerifieSiCarteEstJouable(value);
                if (reponse == "")
                {
                    // The clicked card is stored only when it is playable. The message coroutine
                    // runs in every case so that the player sees the refusal.
                    Game_Principale.CarteClickee = CarteObjet;
                }
                StartCoroutine(GameScript_.GameAfficheMessagePeutOuPasJouer(reponse));
            }


        }// end if

    }// end OnMouseOver()
     //
     // Retourne la carte dessus dessous en début de la donne face dos à la fin de la donne

    public virtual IEnumerator RetourneCarteAvecAnimation()
    {
        // ANIMATION DE RETOURNEMENT
        Vector3 EAngles = new Vector3(CarteObjet.transform.eulerAngles.x, CarteObjet.transform.eulerAngles.y, 180.0f);
        Vector3 OriginalPosition = CarteObjet.transform.position;
        iTween.MoveBy(CarteObjet, iTween.Hash("y", 4, "time", 1, "easeType", "easeOutBack", "loopType", "none", "delay", 0));
        yield return new WaitForSeconds(1.0f);
        iTween.RotateTo(CarteObjet, EAngles, 2.0f);
        iTween.MoveTo(CarteObjet, OriginalPosition, 3.0f);

    }//         end RetourneCarteAvecAnimation()
    //
    // Retourne la carte face vers le bas
    public virtual void RetourneCarteFaceVersLebas()
    {
        Vector3 EAngles = new Vector3(0.0f, 0.0f, 0.0f);

        iTween.RotateTo(CarteObjet, iTween.Hash("rotation", EAngles, "time", 1));

    }// end RetourneCarteFaceVersLebas()
    //
    // Retourne la carte face vers le haut
    public virtual void RetourneCarteFaceVersLeHaut()
    {
        Vector3 EAngles = new Vector3(0.0f, 0.0f, 180.0f);

        iTween.RotateTo(CarteObjet, iTween.Hash("rotation", EAngles, "time", 2, "delay", 1));

    }// end RetourneCarteFaceVersLeHaut()
    //
    // Positionne la carte dans le Vector Trois du joueur
    public virtual void PositioneCarte(Vector3 V3)
    { 
        
        CarteObjet.transform.position = V3;

    }// end PositioneCarte()
    //
    // Déplace la carte du joueur vers le centre du sol.
    public virtual void DeplaceCarteSurCible(Vector3 pos)
    {
        // Setting target and a flag only starts the move. Update then moves the card every frame
        // until it is within 1 unit, and puts it on the target.
        target = pos;
        Bouge = true;

    }// end DeplaceCarteSurCible()
    //
    // Ramasse la carte du pli pour la répartir dans les plis d'un joueur.
    public virtual void RamasseCarteSurCible(Vector3 pos)
    {
        target = pos;
        Ramasse = true;
        JoueSonRamasseCarte();

    }// end RamasseCarteSurCible()
    //
    // Distribue cartes inter-Joueurs après chaque mène
    public virtual void DistribueCarteSurCible(Vector3 pos)
    {
        target = pos;
        Distribue = true;
        JoueSonDistribueCarte();

    }// end DistribueCarteSurCible()
    //
    //
    public virtual void Update()
    {
        if (Distribue)
        {
            // Lerp with deltaTime * 5 closes a fixed share of the gap each frame and never fully
            // arrives, so the move stops at the 1-unit threshold and the card is put on the exact
            // target.
            if (Vector3.Distance(target, CarteObjet.transform.position) < 1.0f)
            {
                Distribue = false;
                CarteObjet.transform.position = target;

            }
            else
            {
                CarteObjet.transform.position = Vector3.Lerp(CarteObjet.transform.position, target, Time.deltaTime * VitesseDeplace);
            }

        }// end if Distribue


        if (Bouge)
        {
            if (Vector3.Distance(target, CarteObjet.transform.position) < 1.0f)
            {
                Bouge = false;
                CarteObjet.transform.position = target;
                // The placing sound plays when the card arrives, not when it leaves.
                JoueSonPoseCarte();

            }
            else
            {
                CarteObjet.transform.position = Vector3.Lerp(CarteObjet.transform.position, target, Time.deltaTime * VitesseDeplace);
            }

        }// end if Bouge

        if (Ramasse)
        {
            // When gathering, only X and Z are chased and the card keeps its current height. The
            // distance check uses the same flattened point, so a height difference cannot keep the
            // move going.
            Vector3 DestAPlat = new Vector3(target.x, CarteObjet.transform.position.y, target.z);
            if (Vector3.Distance(DestAPlat, CarteObjet.transform.position) < 1.0f)
            {
                Ramasse = false;
                CarteObjet.transform.position = DestAPlat;
                return;

            }
           
            CarteObjet.transform.position = Vector3.Lerp(CarteObjet.transform.position, DestAPlat, Time.deltaTime * VitesseDeplace);
        }





    }// end Update()
    //
    // Curseur vers carte non utilisée
    public virtual void OnMouseExit()
    {

        GetComponent<Renderer>().material.color = initialColor;
        CarteEnfant.gameObject.GetComponent<Renderer>().material.color = initialEnfantColor;
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);

    }// end void OnMouseExit()

}// end class Carte3DObjet : MonoBehaviour
