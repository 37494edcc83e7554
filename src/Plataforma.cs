/*
 * Moves the platform down by PlataformSpawner.speed each rendered frame, a value read once at
 * Start, and destroys it once y reaches -6 or lower.
 */
using UnityEngine;

public class Plataforma : MonoBehaviour
{
    public Rigidbody2D rb2D;
    float speed;        // Velociadad
    void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
        speed = PlataformSpawner.speed;     // PlataSpawer
    }

    void Update()               // Mover
    {
        rb2D.MovePosition(new Vector2(rb2D.position.x, rb2D.position.y - speed));
        if (rb2D.position.y <= -6)      // Si pasa la posicion = -6 se destruye
        {
            Destroy(gameObject);
        }
    }
}
