/*
 * Holds base stats that Enemy, Player and Turret inherit: integer hit points and damage, and a
 * move speed that stays 6 until setMovespeed replaces it.
 */
using UnityEngine;

public class Entity : MonoBehaviour
{
    int hp;
    int dmg;

    float moveSpeed = 6f;

    public int getHP()
    {
        return hp;
    }

    public int getDMG()
    {
        return dmg;
    }

    public float getMoveSpeed()
    {
        return moveSpeed;
    }

    public bool takeDMG(int damage)
    {
        
        hp=hp-damage;
        return hp>0;
    
    }

    public void Attack(Entity target)
    {
        target.takeDMG(dmg);
        
    }

    public void setMovespeed(float speed)
    {
        moveSpeed = speed;
    }

}
