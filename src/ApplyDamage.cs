using UnityEngine;

public static class ApplyDamage
{
    /// <summary>
    /// Takes damage from the Health of every enemy within radius of location, the hit one included.
    /// </summary>
    public static void AreaDamageEnemies(Vector3 location, float radius, float damage)
    {
        foreach (move enemy in Object.FindObjectsOfType<move>())
        {
            if (Vector3.Distance(enemy.transform.position, location) <= radius)
            {
                enemy.Health -= (int)damage;
            }
        }
    }
}
