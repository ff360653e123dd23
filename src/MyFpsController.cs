using UnityEngine;

/// <summary>
/// The player's zoom and gun switch.
/// </summary>
public class MyFpsController : MonoBehaviour
{
    // The player's camera.
    public GameObject FpsMain;

    public void Zoom()
    {
        GameController gameController = Singleton<GameController>.Instance;
        gameController.zooming = !gameController.zooming;
        FpsMain.camera.fieldOfView = gameController.zooming ? 20 : 60;
    }

    // Steps through the five weapons, 0 to 4, then back to 0.
    public void SwitchGun()
    {
        WeaponManager weaponManager = Singleton<WeaponManager>.Instance;
        weaponManager.setCurrentWeapon((weaponManager.getCurrentWeapon() + 1) % 5);
    }
}
