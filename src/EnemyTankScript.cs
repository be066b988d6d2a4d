/*
 * Drives an enemy tank that follows a path through its hoMove component, stops to turn and fire at
 * the tagged Player when within 40 units, and loses health bar fill when hit. Update measures the
 * distance to the player every frame. While the player is in range it pauses the path and counts
 * down shootTime, then calls ShootPlayer. Health is enemyHealthbar.fillAmount, which the collision
 * and trigger handlers lower by bullet or attack tag. When the fill reaches zero, Update marks the
 * tank dead, adds one to the shared EnemyRobotScript.EnemyDead counter and starts Wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyTankScript : MonoBehaviour {
    public GamePlayController gpc;
    public MapMarker mp;
    public GameObject Player;
    public float speed;
    public Image enemyHealthbar;
    hoMove hm;
    bool isDead;
    float dist;
    public GameObject enemyBullet, fire;
    public Transform enemybulletSpawn, target, bulletPointer;  
    bool InField;
    float shootTime = 1;

    void Start () {
        mp = GetComponent<MapMarker>();
        hm = GetComponent<hoMove>();
        Player = GameObject.FindGameObjectWithTag("Player");
        transform.LookAt(Player.transform);
        // Each tank's Start sets the shared static counter back to zero.
        EnemyRobotScript.EnemyDead = 0;
        InField = false;
        
    }
    void CheckPlayer()
    {
        
    }
    void Update () {
        Debug.Log("RoboDead ==== " + EnemyRobotScript.EnemyDead);
        dist = Vector3.Distance(Player.transform.position, transform.position);
        Debug.Log("Distance is......................"+dist);
        target = Player.transform;
        CheckPlayer();
        
        // The isDead flag makes this branch run only once, so each tank adds one to the counter
        // even though the fill stays at zero on later frames.
        if (enemyHealthbar.fillAmount <= 0 && !isDead)
        {
            isDead = true;
            hm.Stop();
            fire.SetActive(true);
            speed = 0;            
            mp.isActive = false;
            EnemyRobotScript.EnemyDead++;
            StartCoroutine(Wait());
        }
        if (dist <= 40)            
        {
            // The timer counts down only while the player is in range and goes back to 1 after
            // each shot, so the tank fires about once per second spent nearby.
            shootTime -= Time.deltaTime;
            hm.Pause();
            transform.LookAt(target);
            if (shootTime <= 0)
            {
                CheckPlayer();
                ShootPlayer();
              }
        }
        // The !isDead check keeps a dead tank, stopped with Stop, from resuming its path.
        if (dist > 40 && !isDead)
        {
            hm.Resume();
        }
    }

    void MoveTowardsPlayer()
    {   
        transform.LookAt(target);
        transform.position = Vector3.MoveTowards(transform.position, target.position, 0.2f * Time.timeScale);
    }
    void ShootPlayer()
    {
        if (!isDead)
        {
            transform.LookAt(target);
            enemybulletSpawn.LookAt(bulletPointer);
            GameObject bullet = Instantiate(enemyBullet, enemybulletSpawn.position, enemybulletSpawn.rotation) as GameObject;
            // Bullet speed uses the tank's speed field, which death sets to zero.
            bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * speed;
            hm.Pause();
            shootTime = 1;
            Debug.Log("IN SHOOT PALYER");
        }
    }

    /// <summary>
    /// Unity clamps Image.fillAmount to the range 0 to 1, so three ACR hits take a full bar from 1
    /// to 0.65, then 0.30, then 0.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "PlayerBullet_M92")
        {
            enemyHealthbar.fillAmount -= 0.03f;
        }
        if (col.gameObject.tag == "PlayerBullet_FlintockPistol")
        {
            enemyHealthbar.fillAmount -= 0.07f;
        }
        if (col.gameObject.tag == "PlayerBullet_Trabquilizer")
        {
            enemyHealthbar.fillAmount -= 0.2f;
        }
        if (col.gameObject.tag == "PlayerBullet_ACR")
        {
            enemyHealthbar.fillAmount -= 0.35f;
        }
        if (col.gameObject.tag == "PlayerBullet_SubMachineGun")
        {
            enemyHealthbar.fillAmount -= 0.45f;
        }
        if (col.gameObject.tag == "TankBullet")
        {
            enemyHealthbar.fillAmount -= 0.5f;
        }
        if (col.gameObject.tag == "PlayerGrenade")
        {
            enemyHealthbar.fillAmount -= 0.5f;
        }
    }
    /// <summary>
    /// A grenade that enters the trigger empties the bar in one hit, while a punch or kick takes
    /// 0.12.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.GetComponent<Collider>().tag == "PlayerPunch")
        {
            enemyHealthbar.fillAmount -= 0.12f;
        }
        if (col.gameObject.GetComponent<Collider>().tag == "PlayerKick")
        {
            enemyHealthbar.fillAmount -= 0.12f;
        }
        if (col.gameObject.tag == "PlayerGrenade")
        {
            enemyHealthbar.fillAmount -=1;
        }
    }
    IEnumerator idle()
    {
        yield return new WaitForSeconds(1);
    }
    IEnumerator Wait()
    {
        // After three seconds the tank is hidden and gpc.CheckWin runs, once the counter has
        // already been raised in Update.
        yield return new WaitForSeconds(3);
        gameObject.SetActive(false);
        gpc.CheckWin();
    }
}
