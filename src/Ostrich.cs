/*
 * Moves a sprite right at its speed from a start point supplied by BoundryPosition and destroys it
 * after 15 seconds. Once die is called it stops moving, loses collider and animation, fades out
 * and is destroyed 3 seconds later.
 */
using UnityEngine;

public class Ostrich : MonoBehaviour
{
    public float speed;
    bool isalive = true;
    SpriteRenderer spriterenderer;
    void Start()
    {
        spriterenderer = GetComponent<SpriteRenderer>();
        transform.position = BoundryPosition.instance.desiredposition(-0.2f, 0.25f);
        Invoke("disbaleobject", 15);
    }

    void Update()
    {
        if (isalive)
        {
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }
        else
        {
            // Alpha drops by 0.5 per second, so an opaque sprite is fully clear after 2 seconds,
            // before the 3-second destroy.
            spriterenderer.color = new Color(1, 1, 1, spriterenderer.color.a - (0.5f * Time.deltaTime));
        }
    }


    public void die()
    {
        isalive = false;
        GetComponent<PolygonCollider2D>().enabled = false;
        GetComponent<Animator>().enabled = false;
        Invoke("disbaleobject", 3);
    }
    void disbaleobject()
    {
        Destroy(gameObject);
    }
}
