/*
 * Aims and fires the player's turret from a JoyStick and ends the level. Each frame the stick
 * turns this object, with its pitch and yaw kept within limits. The firing methods pass through to
 * the GunsManager on the first child, and firing here raycasts from the crosshair into the scene.
 * A hit on an enemy either damages it through the EnemyManager or, in anti-aircraft mode, steers a
 * spawned missile at it. Level completion, running out of health and running out of shots each
 * reset the time scale, store an outcome string in PlayerPrefs and load the Game Over scene.
 */
using UnityEngine;

public class JoyStickFPSController : MonoBehaviour
{

    private JoyStick joyStick;
    public GameObject joyStickObject;
    public GameObject crossHair;
    /// <summary>
    /// Set in Awake from the first child, so it is hidden from the Inspector; the first child must
    /// carry a GunsManager.
    /// </summary>
    [HideInInspector]
    public GunsManager gunManager;
    float movementSpeed = 20f;
    public bool testingEnable = true;
    /// <summary>
    /// Multiplies the selected gun's power to give the ray's range.
    /// </summary>
    public float gunPowerController = 2f;
    public int playerHealth = 200;
    /// <summary>
    /// Starting health, kept for the HUD health bar ratio.
    /// </summary>
    int maxHealth;
    public int hitPower = 100;
    public EnemyManager enemyManager;

    public TrainController trainController;
    public HudCameraScript hudCameraScript;
    
    
    public GameObject scope, gun;
    public GameObject playerMissile;
    public GrenadeLauncher grenadeLauncher;
    public simpleFireGatling fireGatling;
    
    /// <summary>
    /// Set only by switchWeapon; it selects missiles and grenades instead of direct damage and the
    /// gatling.
    /// </summary>
    bool isAntiAircraftActive;
    void Awake()
    {
		movementSpeed = 20;
        maxHealth = playerHealth;
        joyStick = joyStickObject.GetComponent<JoyStick>();
        gunManager = this.transform.GetChild(0).GetComponent<GunsManager>();
    }

    // Update is called once per frame
    void Update()
    {
        crossHairMovement();
    }

    void FixedUpdate()
    {
        // IsInvoking keeps the completion from being scheduled again on each physics step. Invoke
        // runs on scaled time, so at time scale 0.2 the 1-second delay lasts about 5 real seconds
        // of slow motion.
        if (enemyManager.checkIfLevelComplete() && !IsInvoking("levelCompleted"))
        {
            Debug.Log("Level Complete");
            Time.timeScale = .2f;
            Invoke("levelCompleted", 1f);
        }
    }
    
    public void updatePlayerHealth(int health)
    {
        // The argument is damage taken: with 200 health, a hit of 50 leaves 150.
        playerHealth -= health;
        hudCameraScript.updateHealthBar(playerHealth,maxHealth);
        if(playerHealth <= 0)
        {
            Debug.Log("Game Over");
            gameOver();
        }
    }

    void crossHairMovement()
    {
        movementSpeed = 20f;
        if (gunManager.getCrossHairValue() <= 10)
        {
            movementSpeed = 4;
        }
        else if (gunManager.getCrossHairValue() <= 20)
        {
            movementSpeed = 8;
        }
        else if (gunManager.getCrossHairValue() <= 30)
        {
            movementSpeed = 10;
           
        }
        else if (gunManager.getCrossHairValue() <= 40)
        {
            movementSpeed = 12;
            
        }
        else if (gunManager.getCrossHairValue() <= 50)
        {
            movementSpeed = 16;
        }
		movementSpeed = 15f;
        // Pitch follows the stick's y offset, inverted so that pushing up tilts the view up, and
        // yaw follows x; each turns at movementSpeed degrees per second per unit of offset.
        transform.Rotate(joyStick.GetPosition().y * -movementSpeed * Time.deltaTime, joyStick.GetPosition().x * movementSpeed * Time.deltaTime, 0);
        if (joyStick.GetPosition().y != 0 || joyStick.GetPosition().x != 0)
        {
            gunManager.sManager.playMovementSound();
        }
        else
            gunManager.sManager.stopMovementSound();

        // Combined pitch and yaw from Rotate build up roll; when any roll appears, it is cleared
        // and the angles are clamped at the same time.
        if (transform.localEulerAngles.z != 0)
        {
            Vector3 tempVec3 = transform.localEulerAngles;
            // Yaw is kept roughly within 90 degrees either side of forward: values just past 270
            // or just past 90 are pushed back to the edge.
            if (tempVec3.y < 270 && tempVec3.y > 220)
            {
                tempVec3.y = 270.1f;
            }

            if (tempVec3.y > 90 && tempVec3.y < 120)
            {
                tempVec3.y = 89.9f;
            }

            // Pitch stays between about 20 degrees up, at 340, and 16 degrees down; Unity euler
            // angles run from 0 to 360, so upward tilt appears as values below 360.
            if (tempVec3.x < 340 && tempVec3.x > 240)
            {
                tempVec3.x = 340.1f;
            }
            if (tempVec3.x > 16 && tempVec3.x < 139)
            {
                tempVec3.x = 15.9f;
            }
            tempVec3.z = 0;
            transform.localEulerAngles = tempVec3;
        }
    }

    public void rayCastDetection()
    {
        // Range is power times gunPowerController; a power of 50 with the default 2 reaches 100
        // units.
        float power = gunManager.getSelectedGun().GetComponent<Gun>().power;
        Ray ray = new Ray(crossHair.transform.position, transform.TransformDirection(Vector3.forward));
        Debug.DrawRay(crossHair.transform.position, transform.TransformDirection(Vector3.forward) * gunPowerController * power);
        GameObject gunMissile = null;
        
        // In anti-aircraft mode a missile is spawned at the muzzle on every call, before the
        // raycast; it gets a target only if the ray hits an enemy.
        if (isAntiAircraftActive == true)
        {
            gunMissile = GameObject.Instantiate(playerMissile);
            gunMissile.transform.parent = transform;
            gunMissile.transform.position = gunManager.getSelectedGun().GetComponent<Gun>().muzzlePosition.position;
            gunMissile.transform.localRotation = Quaternion.Euler(Vector3.forward);
        }
        
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, power * gunPowerController))
        {
            Debug.Log(hit.collider.gameObject.name);
            
            if (hit.collider.gameObject.tag == "EnemyTroop" || hit.collider.gameObject.tag == "EnemyCar" || hit.collider.gameObject.tag == "EnemyParatroop" ||
                hit.collider.gameObject.tag == "EnemyParachute" || hit.collider.gameObject.tag == "EnemyTank" || hit.collider.gameObject.tag == "EnemyHeli" ||
                hit.collider.gameObject.tag == "EnemyPlane")
            {
                if (isAntiAircraftActive == false)
                {
                    enemyManager.updateEnemyHealth(hitPower, hit);
                }
                else
                {
                    
                    gunMissile.transform.LookAt(hit.collider.transform);
                    gunMissile.transform.GetComponent<MissileScript>().shotByEnemy = false;
                    gunMissile.transform.GetComponent<MissileScript>().joyStickFpsController = enemyManager.joyStickFpsController;
                    gunMissile.transform.GetComponent<MissileScript>().target = hit.collider.gameObject;
                    // Missiles deal twenty times hitPower, which is 2000 with the default 100.
                    gunMissile.transform.GetComponent<MissileScript>().hitPower = hitPower * 20;
                }
            }

            // Checked here as well as in FixedUpdate, so a killing shot schedules the ending at
            // once.
            if (enemyManager.checkIfLevelComplete() && !IsInvoking("levelCompleted"))
            {
                Debug.Log("Level Complete");
                Time.timeScale = .2f;
                Invoke("levelCompleted", 1f);
            }
        }
    }

    public void startFire()
    {
        gunManager.startFire();
        if (isAntiAircraftActive == false)
        {
            // The WeaponsController flags are set before firing so they match the weapon in use.
            gunManager.GetComponent<WeaponsController>().atGatling = true;
            gunManager.GetComponent<WeaponsController>().atGrenade = false;
            
            fireGatling.fireGuardian();
            transform.parent.GetComponent<Animation>().Play();
        }
        else
        {
            gunManager.GetComponent<WeaponsController>().atGatling = false;
            gunManager.GetComponent<WeaponsController>().atGrenade = true;
            
            grenadeLauncher.FireGrenade();
        }
    }

    public void stopFire()
    {
        gunManager.stopFire();
        // The parent animation is stopped in both modes, although only gatling fire starts it.
        transform.parent.GetComponent<Animation>().Stop();
        if (isAntiAircraftActive == false)
        {
            gunManager.GetComponent<WeaponsController>().atGatling = true;
            gunManager.GetComponent<WeaponsController>().atGrenade = false;
            fireGatling.stopFiringGuardian();
        }
        else
        {
            gunManager.GetComponent<WeaponsController>().atGatling = false;
            gunManager.GetComponent<WeaponsController>().atGrenade = true;
        }
    }

    public void shoot()
    {
        // No shot is counted while the gun is still mid-shot.
        if (getGun().isBulletShot)
            return;

        
        GameConstants.bulletShot++;
        gunManager.shoot(); 
        rayCastDetection();
        
        // Once the shot count reaches the limit, for example on the 10th shot of 10, the game ends
        // unless the objective is already met; the final shot is still raycast for hits first.
        if (GameConstants.bulletCountForLevel <= GameConstants.bulletShot)
        {
            if (!TargetManager.isObjectiveCompleted)
            {
                gameOver();
            }
        }
    }

    public Gun getGun()
    {
        return gunManager.getSelectedGun().GetComponent<Gun>();
    }

    public void enableScope()
    {
        gunManager.enableScope();
    }

    public void levelCompleted()
    {
        // The time scale is restored because the level ending runs at 0.2.
        Time.timeScale = 1;
        PlayerPrefs.SetString("GameOver", "LevelComplete");
        Application.LoadLevel("Game Over");
    }

    public void gameOver()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetString("GameOver", "Crash");
        Application.LoadLevel("Game Over");
    }
    
    public void timesUp()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetString("GameOver", "TimeUp");
        Application.LoadLevel("Game Over");
    }

    public void toggleTrainStart()
    {
        trainController.isStoped = !trainController.isStoped;
    }

    public void switchWeapon(bool antiAirCraftActive)
    {
        if (antiAirCraftActive)
        {
            // The anti-aircraft view lifts the rig 20 units and moves it 35 back; its rotation is
            // then reset in both modes.
            this.transform.parent.parent.localPosition = new Vector3(0, 20, -35);
        }
        else
        {
            this.transform.parent.parent.localPosition = Vector3.zero;
        }
        
        isAntiAircraftActive = antiAirCraftActive;
        
        scope.SetActive(antiAirCraftActive);
        gun.SetActive(!antiAirCraftActive);
        
        crossHair.SetActive(!antiAirCraftActive);
        
        this.transform.parent.parent.localRotation = Quaternion.Euler(Vector3.zero);
        
        // GunsManager leaves scope mode before changing guns, so the scope is not left on for the
        // new gun.
        gunManager.switchGun(antiAirCraftActive);
        
    }
    
    
}
