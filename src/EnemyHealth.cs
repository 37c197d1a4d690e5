using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    Animation anim;
    public int Health;
    bool dead;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so raising Health above zero switches back to Idle. Death plays once
        // when Health reaches zero, so its last pose holds.
        if (Health <= 0)
        {
            if (!dead)
            {
                anim.Play("Death");
                dead = true;
            }
        }
        else
        {
            dead = false;
            anim.Play("Idle");
        }
    }

    public void GetDamage(int damage)
    {
        Health -= damage;
    }
}
