/*
 * Fires the player's gun. Start finds UIController through the UIRoot tag and fills the 30-round
 * magazine. Each Update then fires only while TouchManager allows touch, bullets remain and 0.15 s
 * have passed since the last shot: it spends one bullet, shows the count and casts a ray from the
 * camera, handing a hit to HeadShotScript or EnemyParts.
 */
using UnityEngine;

/// <summary>
/// Fires while the shoot button is held: one bullet every 0.15 s from a magazine of 30, as a ray
/// along the camera.
/// </summary>
public class GunHanddle : MonoBehaviour
{
    private int magazineSize = 30;
    private int bullets;
    /// <summary>
    /// Starting at -1 lets the first shot through at time 0, because 0 - (-1) = 1 is past the 0.15
    /// s gap.
    /// </summary>
    private float lastShotTime = -1f;
    private UIController uiController;

    void Start()
    {
        uiController = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<UIController>();
        addBullets();
    }

    public void addBullets()
    {
        bullets = magazineSize;
        uiController.setBullets(bullets);
    }

    void Update()
    {
        if (!Singleton<TouchManager>.Instance.canTouch || bullets <= 0 || Time.time - lastShotTime < 0.15f)
            return;

        lastShotTime = Time.time;
        bullets--;
        uiController.setBullets(bullets);

        Transform cam = GetComponent<MyFpsController>().FpsMain.transform;
        RaycastHit hit;
        if (Physics.Raycast(cam.position, cam.forward, out hit))
        {
            HeadShotScript head = hit.collider.GetComponent<HeadShotScript>();
            if (head != null)
                head.headShot();
            EnemyParts part = hit.collider.GetComponent<EnemyParts>();
            if (part != null)
                part.shoot(Singleton<WeaponManager>.Instance.GetCurrentWeaponDamage());
        }
    }
}
