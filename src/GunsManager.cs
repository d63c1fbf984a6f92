/*
 * Holds the player's guns as the children of this object and keeps one active at a time. It also
 * runs the scope view and the shot counter on the HUD. Awake resets the shared GameConstants gun
 * index and shot count, so the first child is always the starting gun. The FPS controller calls
 * switchGun, enableScope and shoot. This class passes firing and sound on to the active Gun and
 * the SoundManager.
 */
using UnityEngine;

public class GunsManager : MonoBehaviour
{
    private GameObject[] guns;
    /// <summary>
    /// Cached Gun component of the active child; it must be refreshed whenever
    /// GameConstants.gunIndex changes, as switchGun does.
    /// </summary>
    private Gun gun;
    
    public GameObject scopeButton;
    public GameObject gunParticles;
    public GameObject crossHair;
    public GameObject scope;
    public Camera crossHairCamera;
    public SoundManager sManager;
    public GameObject bulletShots;
    public GameObject zoomLever;
    public JoyStickFPSController joyStickFpsController;
    bool isScopeEnable;

    void Awake()
    {
        GameConstants.gunIndex = 0;
        GameConstants.bulletShot = 0;
        // At least one child is needed, since index 0 is activated below; switching to the
        // anti-aircraft gun needs a second child.
        guns = new GameObject[this.transform.childCount];
        for (int i = 0; i < this.transform.childCount; i++)
        {
            guns[i] = this.transform.GetChild(i).gameObject;
            guns[i].SetActive(false);
        }
        guns[GameConstants.gunIndex].SetActive(true);
        gun = guns[GameConstants.gunIndex].GetComponent<Gun>();
        
        isScopeEnable = false;
        
        // The scope button is shown only when the starting gun has a scope.
        scopeButton.SetActive(gun.isScoped);
        
        bulletShots.GetComponent<TextMesh>().text = ""+GameConstants.bulletShot+"/"+GameConstants.bulletCountForLevel;
        
    }

    public GameObject getSelectedGun()
    {
        return guns[GameConstants.gunIndex];
    }

    public void switchGun(bool antiairCraftGun)
    {
        // Leaves scope view first, so the previous gun's hidden child shows again.
        if (isScopeEnable) enableScope();
        if (antiairCraftGun)
        {
            guns[GameConstants.gunIndex].SetActive(false);
            // Index 1 is the anti-aircraft gun and index 0 the regular gun; no other index is
            // chosen here.
            GameConstants.gunIndex = 1;
            guns[GameConstants.gunIndex].SetActive(true);
            
        }
        else
        {
            guns[GameConstants.gunIndex].SetActive(false);
            GameConstants.gunIndex = 0;
            guns[GameConstants.gunIndex].SetActive(true);
        }
        
        gun = guns[GameConstants.gunIndex].GetComponent<Gun>();
        scopeButton.SetActive(gun.isScoped);
    }

    public void enableScope()
    {
        
        if (!isScopeEnable)
        {
            // Entering the scope does nothing for an unscoped gun, so the state stays false.
            if (gun.isScoped)
            {
                isScopeEnable = true;
                crossHair.SetActive(false);
                scope.SetActive(true);
                // The gun's first child is hidden while looking through the scope and shown again
                // on leaving.
                this.gun.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            
            // Leaving the scope resets the zoom: the field of view goes back to 60 and the zoom
            // lever to local y 0.
            crossHairCamera.fieldOfView = 60;
            Vector3 newLocalPosition = zoomLever.transform.localPosition;
            newLocalPosition.y = 0f;
            zoomLever.transform.localPosition = newLocalPosition;
            
            isScopeEnable = false;
            crossHair.SetActive(true);
            scope.SetActive(false);
            this.gun.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    public bool getScopeStatus()
    {
        return isScopeEnable;
    }

    public float getCrossHairValue()
    {
        return crossHairCamera.fieldOfView;
    }

    public float getScopePower()
    {
        return gun.scopePower;
    }

    public void shoot()
    {
        sManager.playShootSound(gun.getAudioClip());
        // Shows shots used over the level's limit, for example 3/10; the caller increments
        // GameConstants.bulletShot before this runs.
        bulletShots.GetComponent<TextMesh>().text = ""+GameConstants.bulletShot+"/"+GameConstants.bulletCountForLevel;
    }

    public bool isInShoot()
    {
        return gun.isBulletShot;
    }

    public void startFire()
    {
        gun.fire();
    }

    public void stopFire()
    {
        gun.stopFire();
    }

    public void shootRayCastToEnemy()
    {
        joyStickFpsController.rayCastDetection();
    }
    
    
}
