/// <summary>
/// Camera rot controler.
/// </summary>
using UnityEngine;
using DG.Tweening;

public class CameraRotControler : MonoSingleMode<CameraRotControler>
{
    /// <summary>
    /// Camera whose z rotation the tweens drive; it must be assigned in the Inspector before Start
    /// runs, because Start reads its transform.
    /// </summary>
    public GameObject MainCam;
    /// <summary>
    /// Each handle holds the latest tween toward one target angle, so the methods below can kill or
    /// pause it before a new one starts.
    /// </summary>
    private Tweener mTweenerRotCamera;
    private Tweener mTweenerRotLeftCamera;
    private Tweener mTweenerRestCamera;

    void Start()
    {
        // Built with auto-kill off so GameEndRestCamera has three tween objects to pause even
        // before any score threshold is reached.
        mTweenerRotLeftCamera = MainCam.transform.DORotate(new Vector3(0,0,-45), 5).SetAutoKill(false);
        mTweenerRotCamera = MainCam.transform.DORotate(new Vector3(0, 0, 45), 5).SetAutoKill(false);
        mTweenerRestCamera = MainCam.transform.DORotate(new Vector3(0, 0, 0), 5).SetAutoKill(false);
    }

    public void RotCamera()
    {
        // The old tween is killed and a new one built, so the 5-second rotation to +45 degrees on
        // z starts from the camera's current angle rather than an earlier starting point.
        mTweenerRotCamera.Kill();
        mTweenerRotCamera = MainCam.transform.DORotate(new Vector3(0, 0, 45), 5);
        mTweenerRotCamera.Restart();
    }

    public void RestCamera()
    {
        mTweenerRestCamera.Kill();
        mTweenerRestCamera = MainCam.transform.DORotate(new Vector3(0, 0, 0), 5);
        mTweenerRestCamera.Restart();
    }

    public void RotLeftCamera()
    {
        mTweenerRotLeftCamera.Kill();
        mTweenerRotLeftCamera = MainCam.transform.DORotate(new Vector3(0, 0, -45), 5);
        mTweenerRotLeftCamera.Restart();
    }

    public void GameEndRestCamera()
    {
        // All three are paused before the angles are set to zero, so a tween that is still running
        // does not pull the camera away from level afterwards.
        mTweenerRotLeftCamera.Pause();
        mTweenerRestCamera.Pause();
        mTweenerRotCamera.Pause();
        MainCam.transform.eulerAngles = Vector3.zero;
    }

    void Update()
    {
        // Score thresholds choose the pose: +45 at 180, 380, 680, 1080, 1580 and 1780, -45 at 880,
        // 1680 and 1880, and level at the others; nothing follows 2080, so the last pose is level.
        if (GameDate.Score == 180 && GameDate.Score != 0)
            MonoSingleMode<CameraRotControler>.mInstance.RotCamera();
        if (GameDate.Score == 260 && GameDate.Score != 0)
            MonoSingleMode<CameraRotControler>.mInstance.RestCamera();
        if (GameDate.Score == 380 && GameDate.Score != 0)
            MonoSingleMode<CameraRotControler>.mInstance.RotCamera();
        if (GameDate.Score == 460 && GameDate.Score != 0)
            MonoSingleMode<CameraRotControler>.mInstance.RestCamera();
        if (GameDate.Score == 680 && GameDate.Score != 0)
            MonoSingleMode<CameraRotControler>.mInstance.RotCamera();
        if (GameDate.Score == 760 && GameDate.Score != 0)
            MonoSingleMode<CameraRotControler>.mInstance.RestCamera();
        if (GameDate.Score == 880 && GameDate.Score != 0)
            MonoSingleMode<CameraRotControler>.mInstance.RotLeftCamera();
        if (GameDate.Score == 1080 && GameDate.Score != 0)
            MonoSingleMode<CameraRotControler>.mInstance.RotCamera();
        if (GameDate.Score == 1280 && GameDate.Score != 0)
            MonoSingleMode<CameraRotControler>.mInstance.RestCamera();
        if (GameDate.Score == 1360 && GameDate.Score != 0)
            MonoSingleMode<CameraRotControler>.mInstance.RestCamera();
        if (GameDate.Score == 1580 && GameDate.Score != 0)
            MonoSingleMode<CameraRotControler>.mInstance.RotCamera();
        if (GameDate.Score == 1680 && GameDate.Score != 0)
            MonoSingleMode<CameraRotControler>.mInstance.RotLeftCamera();
        if (GameDate.Score == 1780 && GameDate.Score != 0)
            MonoSingleMode<CameraRotControler>.mInstance.RotCamera();
        if (GameDate.Score == 1880 && GameDate.Score != 0)
            MonoSingleMode<CameraRotControler>.mInstance.RotLeftCamera();
        if (GameDate.Score == 2080 && GameDate.Score != 0)
            MonoSingleMode<CameraRotControler>.mInstance.RestCamera();
    }
      
     
}
