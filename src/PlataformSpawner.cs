using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlataformSpawner : MonoBehaviour
{
    /// <summary>
    /// Static so players can read the last platform position for a revive; y stays 7 so platforms
    /// appear above the screen.
    /// </summary>
    public static Vector2 PlatformPosicion = new Vector2(0f, 7f);

    Vector2 PowerUpPosicion = new Vector2(0f, 8f);      // Pos Inicial de lows Powerups

    #region PlatformAndPowersUp
    public GameObject[] Plataforms;
    public GameObject[] PowerUps;
    #endregion
    #region Wait
    float waitTime;
    #endregion

    public static float speed = 0.03f;      // Velocidad Plataformas

    int randomPlatform;     // Random Plataformas Diferentes

    #region Side
    float firstPlatformX;   // Guardar posicion X
    #endregion
    #region Start
    void Start()
    {
        StartCoroutine("Spawner");      // Start
    }
    #endregion
    #region Spawner
    IEnumerator Spawner()       // Spawner
    {
        while (true)        // While para que esta siempre el bucle
        {
            waitTime = Random.Range(1.5f, 2f);  // Espera Random
            yield return new WaitForSeconds(waitTime);

            // First platform anywhere in [-5.5, 5.5]; firstPlatformX keeps it for placing the second.
            PlatformPosicion.x = Random.Range(-5.5f, 5.5f);     // Posicion X
            randomPlatform = Random.Range(0, Plataforms.Length);    // Plataforma aleatoria

            Instantiate(Plataforms[randomPlatform], PlatformPosicion, new Quaternion(0, 0, 0, 0));      // Instanciacion
            firstPlatformX = PlatformPosicion.x;          // Copia Utilizada para el segundo spawn

            #region Lado?
            randomPlatform = Random.Range(0, Plataforms.Length);
            // The second platform goes on the wider side, shifted 5.5 from the first; e.g.
            // firstPlatformX = -2 gives x in [3.5, 5.5], and firstPlatformX = 2 gives [-5.5, -3.5].
            if (5.5f - firstPlatformX > 5.5f + firstPlatformX)
            {
                PlatformPosicion.x = Random.Range(firstPlatformX + 5.5f, 5.5f);

            }
            else PlatformPosicion.x = Random.Range(-5.5f, firstPlatformX - 5.5f);
            #endregion
            #region Powers
            // The power-up shares the second platform's x and sits one unit higher (y 8 against
            // 7).
            PowerUpPosicion.x = PlatformPosicion.x;
            Instantiate(Plataforms[randomPlatform], PlatformPosicion, new Quaternion(0, 0, 0, 0));
            // The int overload excludes 20, so 1..19 wins 19 of 40 outcomes, just under half.
            if (Random.Range(-20, 20) > 0)
            {
                Instantiate(PowerUps[Random.Range(0, PowerUps.Length)], PowerUpPosicion, new Quaternion(0, 0, 0, 0));
            }
            #endregion
        }
    }
    #endregion
}
