/*
 * Drives a selection screen where buttons step a color index through colors and an animation index
 * through animations, both wrapping at either end. Each step refreshes the preview: color also
 * swaps the Image sprite, and Set gives the preview Animator the controller for the current pair.
 * Save writes both indices to PlayerPrefs under inspector-set keys. JoshScript reads these keys at
 * Start with the same 0 red, 1 yellow, 2 blue, 3 pink order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PlayerSelection : MonoBehaviour
{

    #region Struct
    [System.Serializable]
    public struct animObj
    {
        public RuntimeAnimatorController red;
        public RuntimeAnimatorController blue;
        public RuntimeAnimatorController yellow;
        public RuntimeAnimatorController pink;
    }
    #endregion

    #region Vars

    public animObj[] animations = new animObj[10];    // Colores Variables 10 sprites diferentes
    public Sprite[] colors;                 // Guardar colores

    public GameObject color;
    public GameObject anim;

    int colour;                          // COmprobar cual color es.
    int animationIndex;                  // Comprobar cual animationIndex
    #endregion
    #region PlayerPrefs
    public string PlayerPrefAnimation;   // Cambiar Animaciones
    public string PlayerPrefColor;      // Cambiar Sprites
    #endregion
    #region Color
    public void PlusColor()              // Adelante Color
    {
        // Wraps forward, so with four sprites colour 3 becomes 0.
        if(colour == colors.Length -1)
        {
            colour = 0;
        }else
        colour += 1;
        
        color.GetComponent<Image>().sprite = colors[colour];
        Set();
    }
    public void NegativeColor()          // Atras Color
    {
        // Wraps backward, so with four sprites colour 0 becomes 3.
        if (colour == 0)
        {
            colour = colors.Length-1;
        }
        else
            colour -= 1;

        color.GetComponent<Image>().sprite = colors[colour];
        Set();
    }
    #endregion
    #region Anim
    public void PlusAnim()              // Adelante Animation
    {
        // Wraps over animations.Length, which holds 10 entries by default.
        if(animationIndex == animations.Length-1)
        {
            animationIndex = 0;
        }else
            animationIndex += 1;

        Set();
    }
    public void NegativeAnim()          // Atras Animation
    {
        if(animationIndex == 0)
        {
            animationIndex = animations.Length-1;
        }else
            animationIndex -= 1;

        Set();
    }

    void Set()                 // Set de lOs  Colores y animaciones
    {
        // A colour above 3, possible when colors has more than four sprites, leaves the preview
        // controller unchanged.
        switch (colour)         
        {
            case(0):
                anim.GetComponent<Animator>().runtimeAnimatorController = animations[animationIndex].red
                    ; 
                break;
            case (1):
                anim.GetComponent<Animator>().runtimeAnimatorController = animations[animationIndex].yellow
                    ;
                break;
            case (2):
                anim.GetComponent<Animator>().runtimeAnimatorController = animations[animationIndex].blue
                    ;
                break;
            case (3):
                anim.GetComponent<Animator>().runtimeAnimatorController = animations[animationIndex].pink
                    ;
                break;
            default:
                break;
        }
    }
    #endregion

    public void Save()           // Guardar PlayerPref  ITS IMPORTANT.
    {
        // Nothing persists until Save is called, and unsaved keys read back as 0 in JoshScript,
        // which means red and the first animation entry.
        PlayerPrefs.SetInt(PlayerPrefColor, colour);
        PlayerPrefs.SetInt(PlayerPrefAnimation, animationIndex);
    }
}
