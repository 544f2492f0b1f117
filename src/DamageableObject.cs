using UnityEngine;

/// <summary>
/// An object that takes damage from hard hits, shows its health on its HealthBar and explodes once
/// when none is left.
/// </summary>
public abstract class DamageableObject : BaseObject
{
    public HealthBar healthBar;
    public Animator damageAnimator;
    public Rigidbody2D body;
    public GameObject explosion;
    public AudioSource audioSource;

    protected GameScene gameScene;

    private int maxHealth;
    private int health;
    private bool exploded;

    public override void onAwake()
    {
        gameScene = GameReferencesManager.getInstance.getGameScene();
    }

    /// <summary>
    /// The health given by the level file.
    /// </summary>
    public void setMaxHealth(int maxHealth)
    {
        this.maxHealth = maxHealth;
        this.health = maxHealth;
    }

    /// <summary>
    /// Hits slower than 3 do no damage; a harder hit costs its speed in health.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D coll)
    {
        float velocity = coll.relativeVelocity.magnitude;
        if (exploded || velocity < 3f)
        {
            return;
        }
        int damage = (int)velocity;
        health -= damage;
        healthBar.reduceHealthPercentage((float)damage / maxHealth);
        damageAnimator.SetTrigger("damage");
        if (health <= 0)
        {
            exploded = true;
            explode();
        }
    }

    protected abstract void explode();
}
