/*
 * Moves the power-up down at the platform speed each frame and destroys it below y -6 or when a
 * Player-tagged collider touches it. JoshScript applies the effect from the power-up's tag.
 */
using UnityEngine;

public class PowersUp : MonoBehaviour
{
    public Rigidbody2D rb2D;
    private float speed;
    void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
        speed = PlataformSpawner.speed;
    }

    
    void Update()
    {

        rb2D.MovePosition(new Vector2(rb2D.position.x, rb2D.position.y - speed));
        if (rb2D.position.y <= -6f)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Destroy(gameObject);
        }
    }




}
