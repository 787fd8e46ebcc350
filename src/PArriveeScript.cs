using System;
using UnityEngine;

[Serializable] // Nécessaire pour qu'il puisse apparaître dans l'inspecteur d'Unity
public class PArriveeScript : MonoBehaviour


{
    /// <summary>
    /// Captured in Start, so it must run before any call to RegleHauteurpourJoueur.
    /// </summary>
    private Vector3 OriginalPosition;
    // Start is called before the first frame update
    public virtual void Start()
    {
        OriginalPosition =transform.position ;
    }


    /// <summary>
    /// Moves 0.09 units per Coup from the current position, so repeated calls add up;
    /// ReplacePArriveeAOrigine resets it.
    /// </summary>
    public virtual void RegleHauteurpourJoueur(int Coup)
    {
        this.transform.Translate(Vector3.up * (0.09f*Coup));
 
    }

    public virtual void ReplacePArriveeAOrigine()
    {
        this.transform.position = OriginalPosition;
    }
}
