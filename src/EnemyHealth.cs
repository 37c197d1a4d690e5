using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    Animation anim;
    public int Health;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so raising Health above zero switches back to Idle.
        if (Health <= 0)
        {
            anim.Play("Death");
        }
        else
        {
            anim.Play("Idle");
        }
    }

    public void GetDamage(int damage)
    {
        Health -= damage;
    }
}
