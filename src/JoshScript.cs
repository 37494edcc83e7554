/*
 * Controls a 2D platformer character whose horizontal axis and jump key are set per instance, so
 * several copies can share a scene with different controls. Start removes the object when its
 * PlayName pref is 1, and otherwise picks an animator controller from the saved color and
 * animation indices. Update reads input and sets the Jump animation from a downward raycast, while
 * FixedUpdate applies velocity, jumps and the walk animation. Every jump runs the Jump coroutine,
 * which keeps canjump false for 0.4 s, and tempJumps counts the air jumps left. Kill triggers
 * destroy the object unless a heart pickup set revive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JoshScript : MonoBehaviour
{
    #region GroundRayCast
    [Header("Ray Cast :")]
    [SerializeField] LayerMask escenaryLayerMask;
    /// <summary>
    /// Added to the capsule's half-height to give the ray length, so extents.y 0.5 and extraHeight
    /// 0.1 cast 0.6 units down.
    /// </summary>
    public float extraHeight;
    #endregion
    #region Vars
    [Header ("Vars Movimiento :")]
    public float speed;
    public float jumpForce;
    Vector2 inputVector;
    Rigidbody2D rb2D;
    CapsuleCollider2D cc2D;
    Animator anim;
    WaitForSeconds JumpDelay = new WaitForSeconds(0.4f);
    #endregion
    #region Animations
    [System.Serializable]
    public struct animObj
    {
        public RuntimeAnimatorController red; 
        public RuntimeAnimatorController blue;
        public RuntimeAnimatorController yellow;
        public RuntimeAnimatorController pink;
    }
    /// <summary>
    /// Indexed by the saved animation index, and each entry holds one controller per color.
    /// </summary>
    public animObj[] animations = new animObj[10];    // Colores Variables 10 sprites diferentes
    #endregion
    #region Inputs
    [Header("Inputs :")]
    public string AxisInputHorizontal;
    public KeyCode up;
    public KeyCode down;
    #endregion
    #region Jumps
    [Header("Saltos :")]
    public int doubleJumps;
    int tempJumps;
    #endregion
    #region PlayerPrefs
    /// <summary>
    /// Names of the PlayerPrefs keys holding this player's animation index and color index, the
    /// same kind of keys PlayerSelection.Save writes.
    /// </summary>
    public string PlayerPrefAnimation;   // Cambiar Animaciones
    public string PlayerPrefColor;      // Cambiar Sprites
    /// <summary>
    /// Key set to 0 or 1 by the player-count scene methods, where 1 removes this player at Start.
    /// </summary>
    public string PlayName;
    #endregion

    /// <summary>
    /// False while a Jump coroutine is running, which spaces jumps at least 0.4 s apart.
    /// </summary>
    bool canjump = true;    
    bool revive;            // Volverte a spawnear en la ultima plataforma

    #region StartUpdateFixed
    void Start()
    {
        #region GetComponent
        rb2D = GetComponent<Rigidbody2D>();
        cc2D = GetComponent<CapsuleCollider2D>();
        anim = GetComponent<Animator>();
        #endregion
        tempJumps = doubleJumps;
        #region Change Color
        // GetInt returns 0 for a missing key, so the player stays when nothing was saved.
        if (PlayerPrefs.GetInt(PlayName) == 1)
        {
            Destroy(gameObject);
        }
        // Colors map as 0 red, 1 yellow, 2 blue, 3 pink, matching PlayerSelection.Set, and any
        // other value keeps the Animator's current controller. The saved animation index must be
        // below animations.Length.
        switch (PlayerPrefs.GetInt(PlayerPrefColor))             // Switch con los colores
        {
            case 0:
                GetComponent<Animator>().runtimeAnimatorController = animations[PlayerPrefs.GetInt(PlayerPrefAnimation)].red;      // Red
                break;
            case 1:
                GetComponent<Animator>().runtimeAnimatorController = animations[PlayerPrefs.GetInt(PlayerPrefAnimation)].yellow;   // Yellow
                break;
            case 2:
                GetComponent<Animator>().runtimeAnimatorController = animations[PlayerPrefs.GetInt(PlayerPrefAnimation)].blue;     // Blue
                break;
            case 3:
                GetComponent<Animator>().runtimeAnimatorController = animations[PlayerPrefs.GetInt(PlayerPrefAnimation)].pink;     // Pink
                break;
            default: break;
        }
        #endregion

    }
    void Update()
    {
        #region Movement
        // The axis is read every frame here and applied in the next physics step.
        inputVector.x = Input.GetAxis(AxisInputHorizontal);
        #endregion
        #region IsGround?
        // The Jump animation stays on whenever the ray misses, including while falling.
        if (IsGrounded() == false)
        {
            anim.SetBool("Jump", true);
        }else{
            anim.SetBool("Jump", false);
        }
        #endregion

    }
    private void FixedUpdate()
    {
        #region Movement
        // Only x is replaced, so gravity and jump velocity on y carry over.
        rb2D.velocity = new Vector2(inputVector.x * speed, rb2D.velocity.y);
        #endregion
        #region Saltar
        // A grounded press after the delay refills air jumps and starts a jump that does not spend one.
        if (Input.GetKey(up) && IsGrounded() == true && canjump == true)
        {
            tempJumps = doubleJumps;
            canjump = false;
            StartCoroutine("Jump");
        }
        // This is an air jump, taken when the delay is over and a count remains. The grounded
        // branch sets canjump false first, so both branches never fire in the same step. With
        // doubleJumps 1, a grounded jump followed 0.4 s later by a held key gives one air jump,
        // then none until the next grounded jump refills it.
        if (Input.GetKey(up) && tempJumps > 0)
        {
            if (canjump == true)
            {
                tempJumps -= 1;
                canjump = false;
                StartCoroutine("Jump");
            }
        }
        #endregion

        #region IfWalk
        // The ±0.1 dead zone keeps small drift from flipping the sprite, and at rest flipX keeps
        // the last facing.
        if (rb2D.velocity.x > 0.1f)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = false;
            GetComponent<Animator>().SetBool("Walking", true);
        }
        else if (rb2D.velocity.x < -0.1f)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = true;
            GetComponent<Animator>().SetBool("Walking", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("Walking", false);
        }
        #endregion
        #region RayCast

        // Draws the same ray IsGrounded casts, visible in the Scene view.
        Debug.DrawRay(transform.position, Vector2.down * (cc2D.bounds.extents.y + extraHeight));
        #endregion
    }
    #endregion
    #region IsGround?
    bool IsGrounded()               // Saber Si Estas en el suelo
    {
        // The ray starts at the transform position, not the collider center, and any collider in
        // escenaryLayerMask within reach counts as ground.
        RaycastHit2D raycastHit2D = Physics2D.Raycast(transform.position, Vector2.down, cc2D.bounds.extents.y + extraHeight, escenaryLayerMask); 
        return raycastHit2D.collider != null; 
    }
    #endregion
    #region Jump
    IEnumerator Jump()          // Saltar Delay
    {
        // Vertical velocity is set outright, so jump height does not depend on the current fall
        // speed.
        rb2D.velocity = new Vector2(rb2D.velocity.x, jumpForce);
        yield return JumpDelay;
        canjump = true;
    }
    #endregion
    #region Trigger
    private void OnTriggerEnter2D(Collider2D collision)     // TRigger 
    {
        if(collision.CompareTag("Kill"))            // Tag Killer
        {
            if (revive == true)
            {
                // PlatformPosicion holds the spot where the latest platform was spawned, which is
                // the second one of the last spawn round, or (0, 7) before any. The player lands
                // one unit above that spot, while the platform itself has since moved down.
                rb2D.position = new Vector2(PlataformSpawner.PlatformPosicion.x, PlataformSpawner.PlatformPosicion.y + 1f);     // Reviver
                // A revive is spent on one Kill contact.
                revive = false;
            }
            else
            {
                Destroy(gameObject);         // Destruir
            }
        }
        if(collision.CompareTag("JumpPorwerUp"))    // PowerUpJump
        {
            // Each pickup adds one air jump for the rest of the object's life and refills the
            // count.
            doubleJumps += 1;
            tempJumps = doubleJumps;
        }
        if(collision.CompareTag("HearthPowerUp"))   // PowerUpRevive
        {
            revive = true;
        }
    }
    #endregion
}
