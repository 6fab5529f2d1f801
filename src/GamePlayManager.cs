/*
 * Drives one gameplay session. Awake spawns the level and the current car's model, points the
 * camera at it and switches to a gameplay track, and Start then refills fuel and repairs the car
 * on the current race. During play other components report distance, damage and fuel through it.
 * GameOver freezes control, drifts the camera and eases time down while the revive offer is shown.
 * ReviveCar puts the car back at the crash spot with a five-second blinking period in which it
 * ignores mobs. A tween on _timeScale owns the time scale, and Update copies it to Time.timeScale
 * while slow motion is active.
 */
using Holoville.HOTween;
using UnityEngine;

public class GamePlayManager : MonoBehaviour
{
    public static GamePlayManager instance;
    
    public Transform playerSpawnPoint;

    public enum EnvironmentSitation { SUN_DRY, NIGHT_DRY, SUN_RAIN,NIGHT_RAIN }

    public EnvironmentSitation environment;

    public UITexture glassTexture;

    [HideInInspector]
    public UITexture bloodTexture;
    Tweener bloodTextureTweener;

    private CarVisuals visuals;

    private Race currentRace;
            
    public GameObject LevelToLoad;

    private GameObject carLod;

    Color scoresColor;
    /// <summary>
    /// True while delta stays at or above 1.1, so the score label color is swapped only on
    /// transitions and the saved color restored afterwards.
    /// </summary>
    private bool lastOverSpeed;

    private bool sloMoActive;
    Tweener timeTweener;
    Tweener gameOvertweener;
    private Vector3 lastPosition;
    /// <summary>
    /// blinking runs the post-revive period, and blinker tracks its phase: hidden phases last 0.1 s
    /// and shown phases 0.2 s, until blinktimer passes 5 s.
    /// </summary>
    private bool blinking;
    private bool blinker;
    float timer = 0f;
    float blinktimer = 0f;

    public GameObject FuelBonusPrefab;

    /// <summary>
    /// Animated by name through HOTween and copied into Time.timeScale by Update.
    /// </summary>
    public float _timeScale = 1f;

    public float PlayerFuelPercentToSpawn = 50f;
    public int InitFuelSpawnCount = 3;

    /// <summary>
    /// Caps how many cans may be out since the last pickup; each pickup lowers it by one, e.g. 3
    /// then 2 then 1.
    /// </summary>
    private int fuelSpawnCount = 3;
    private int spawnedFuel = 0;

    void Awake()
    {
        
        instance = this;

        // A disabled component still registers as instance but skips scene setup.
        if (!enabled) return;

        // Without an initialized data model nothing is spawned and currentRace stays null.
        if (!DataModel.IsInitialized || DataModel.Inventory == null) return;
        CarBuyableItem carItem = DataModel.Inventory.CurrentCar;
        Instantiate(LevelToLoad);
        LoadCarLOD(carItem);
       
        currentRace = DataModel.RaceManager.CurrentRace;

        // Only the first playlist controller is consulted, and it advances once when the current
        // clip name lacks "gameplay".
        string soundName = PlaylistController.Instances[0].CurrentPlaylistClip.name.ToLower();
        if (!soundName.Contains("gameplay"))
        {
            PlaylistController.Instances[0].PlayNextSong();
        }

        fuelSpawnCount = InitFuelSpawnCount;
    }

    void Start()
    {
        RefillFuel();
        RepairCar();

    }

    private void RefillFuel()
    {
        currentRace.RefillFuel();
    }

    private void RepairCar()
    {
        currentRace.RepairCar();
    }
    private void LoadCarLOD(CarBuyableItem carItem)
    {
        GameObject prefab = GarageManager.Instance.GetCarLOD(carItem.id);

        carLod = Instantiate(prefab, playerSpawnPoint.position, Quaternion.identity) as GameObject;

        CamSmoothFollow.instance.target = carLod.transform;
        
        CarResources resources = carLod.GetComponent<CarResources>();
        visuals = resources.carVisuals;
        
        carItem.Preview(resources);
        visuals.setupVisuals();
        
    }

    /// <summary>
    /// Repositions without going through the race's revive rules. It stops the car and can face it
    /// toward the next tile's end point, shifting it by xDelta along its right vector. It can also
    /// pin x, then fixes the height and starts the blinking period.
    /// </summary>
    public void ExtremeRevive(float xDelta = 0, bool centered = false, bool middlePoint = false)
    {
        carLod.rigidbody.velocity = Vector3.zero;
        carLod.rigidbody.angularVelocity = Vector3.zero;

        lastPosition = carLod.transform.position;
        if (centered)
        {
            carLod.transform.LookAt(RoadTileLoader.instance.nextTile.endPoint.position);
            lastPosition += carLod.transform.right * xDelta;
        }
        if (middlePoint)
        {
            lastPosition.x = 1.8f;
        }
        lastPosition.y = 0.8f;
        carLod.transform.position = lastPosition;
        carLod.transform.LookAt(RoadTileLoader.instance.nextTile.endPoint);

        visuals.ignoredColliders[0].gameObject.layer = LayerMask.NameToLayer("IgnoreMobsTemporary");
        blinking = true;
    }

    public ReviveStatus ReviveCar(ReviveReason reason)
    {
        // Race.Revive decides whether the revive is allowed, and any status but Ok returns before
        // the scene is touched.
        ReviveStatus status = currentRace.Revive(reason);
        if (status != ReviveStatus.Ok)
        {
            return status;
        }

        ReviveManager.Instance.HideAndContinue();
        GameAnalyticsEvents.ReportRevive(reason);
        glassTexture.alpha = 0;
        carLod.rigidbody.velocity = Vector3.zero;
        carLod.rigidbody.angularVelocity = Vector3.zero;

        // lastPosition was saved in GameOver or ExtremeRevive, so the car returns to where it
        // stopped.
        carLod.transform.position = lastPosition;
        carLod.transform.LookAt(RoadTileLoader.instance.nextTile.endPoint);
        visuals.ignoredColliders[0].gameObject.layer = LayerMask.NameToLayer("IgnoreMobsTemporary");
        blinking = true;
        // Stops the camera drift started by GameOver before the camera retargets the car.
        gameOvertweener.Kill();
        PlayerControl.instance.isActive = true;
        CamSmoothFollow.instance.target = carLod.transform;
        // Eases time back to 1 over 0.7 s.
        ActivateSloMo(false);
        
        visuals.MeshFR.gameObject.SetActive(true);
        visuals.setupVisuals();

        return ReviveStatus.Ok;
    }
   
  

    public void SetDistance(float delta)
    {
        // Distance grows by a tenth of delta per second, e.g. delta 1.2 at 60 fps adds 0.002 per
        // frame.
        currentRace.AddDistance(delta * Time.deltaTime * 0.1f);
        // At 1.1 and above the frame counts as over speed, adding time on speed and tinting the
        // score red on the first such frame.
        if (delta >= 1.1f)
        {
            currentRace.AddTimeOnSpeed(Time.deltaTime*0.1f);
            if (!lastOverSpeed)
            {
                lastOverSpeed = true;
                scoresColor = GameScoresView.instance.scoresLabel.color;
                GameScoresView.instance.scoresLabel.color = Color.red;
            }
        }
        else if (lastOverSpeed)
        {
            lastOverSpeed = false;
            GameScoresView.instance.scoresLabel.color = scoresColor;
        }
    }

    public void DecHealth(float val)
    {
        // Once health is gone no further damage is taken, so the blood flash does not replay.
        if (currentRace.Health <= 0)
        {
            return;
        }
        currentRace.Health -= val;
        if (bloodTextureTweener != null)
        {
            bloodTextureTweener.Kill();
        }
        bloodTexture.alpha = 1;
        // Any earlier fade is killed first so fades never overlap, and the new one runs linearly
        // from 1 to 0 over 0.5 s.
        bloodTextureTweener = HOTween.To(bloodTexture, 0.5f, new TweenParms().Prop("alpha", 0).Ease(EaseType.Linear));
    }

    public void UseFuel(float val)
    {
        // Drains per second, and the sign of val is ignored.
        currentRace.Fuel -= Mathf.Abs(val) * Time.deltaTime;
    }

    public void AddFuel(float val)
    {
        currentRace.Fuel += Mathf.Abs(val);
        fuelSpawnCount --;
        // Resets the count of cans out, so fuelSpawnCount new spawns are allowed again.
        spawnedFuel = 0;
    }

    public void GameOver()
    {
        // Returns at once when the race is already finished, killed or aborted, so repeated crash
        // reports do not reopen the revive offer.
        if (IsGameOver()) return;
        currentRace.Kill();
        lastPosition = carLod.transform.position;
        ReviveManager.Instance.Show();
        glassTexture.alpha = 1;
        PlayerControl.instance.isActive = false;
        CamSmoothFollow.instance.target = null;
        // The camera is detached and tweened over 1.7 s toward a point half its current velocity
        // ahead, a drift along its last motion.
        gameOvertweener = HOTween.To(CamSmoothFollow.instance.transform, 1.7f, new TweenParms().Prop("position", CamSmoothFollow.instance.transform.position + CamSmoothFollow.instance.currentVelocity/2  ).Ease(EaseType.EaseOutSine));
        ActivateSloMo(true);
        // The crash sound's pitch follows the current time scale.
        MasterAudio.PlaySoundAndForget("car_crash", 1f, Time.timeScale);
        GameAnalyticsEvents.ReportCrash();
    }

    public void FinishEffect()
    {
        CamSmoothFollow.instance.target = null;
        gameOvertweener = HOTween.To(CamSmoothFollow.instance.transform, 1.7f, new TweenParms().Prop("position", CamSmoothFollow.instance.transform.position + CamSmoothFollow.instance.currentVelocity / 2).Ease(EaseType.EaseOutSine));
        MasterAudio.FadeBusToVolume("DriveSounds",0,0.5f);
        ActivateSloMo(true);
    }

    public bool IsGameOver()
    {
        return currentRace.Status == RaceState.Finished || currentRace.Status == RaceState.Killed ||
               currentRace.Status == RaceState.Aborted;
    }

    void Update()
    {
        // Time.timeScale follows _timeScale only while sloMoActive is set.
        if (sloMoActive)
        {
            Time.timeScale = _timeScale;
        }

        if (blinking)
        {
            timer += Time.deltaTime;
            if (blinker)
            {
                if (timer > 0.2f)
                {
                    blinker = !blinker;
                    Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("Lightable"));
                    Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("VfxLayer"));
                    timer = 0;
                }
            }
            else
            {
                if (timer > 0.1f)
                {
                    blinker = !blinker;
                    Camera.main.cullingMask |= 1 << LayerMask.NameToLayer("Lightable");
                    Camera.main.cullingMask |= 1 << LayerMask.NameToLayer("VfxLayer");
                    timer = 0;
                }
            }

            blinktimer += Time.deltaTime;
            // After 5 s the car turns solid again: body mesh on, camera layers restored and the
            // collider back on PlayerBody.
            if (blinktimer > 5)
            {
                blinking = false;
                blinker = false;
                visuals.bobyMesh.enabled = true;
                blinktimer = 0;
                timer = 0;

                carLod.GetComponent<CarVisuals>().ignoredColliders[0].gameObject.layer = LayerMask.NameToLayer("PlayerBody");
                Camera.main.cullingMask |= 1 << LayerMask.NameToLayer("Lightable");
                Camera.main.cullingMask |= 1 << LayerMask.NameToLayer("VfxLayer");
            }
        }
    }

    void ActivateSloMo(bool val)
    {
        // A slow-down requested while a tween drives the time scale is ignored.
        if (val && sloMoActive) return;
        // Set for both directions, so Update also copies _timeScale during the ease back to 1.
        sloMoActive = true;

        if (val)
        {
            // Slow motion starts at 0.6 and eases to 0 over 1.7 s.
            _timeScale = 0.6f;
            timeTweener = HOTween.To(this, 1.7f, new TweenParms().Prop("_timeScale", 0f).Ease(EaseType.EaseOutExpo).TimeScale(1).OnComplete(completeTween));
        }
        else
        {
            if (timeTweener != null)
            {
                // Killing the slow-down tween keeps it from competing with the ease back to 1.
                timeTweener.Kill();
            }
            timeTweener = null;
            HOTween.To(this, 0.7f, new TweenParms().Prop("_timeScale", 1).TimeScale(1).OnComplete(completeTween));
        }
    }

    void completeTween()
    {
        sloMoActive = false;
    }

    public void DisablePlayerLights()
    {
        visuals.backReflectionFlares.SetActive(false);
        visuals.backFlares.SetActive(false);
        visuals.lightPoint.SetActive(false);
        visuals.lightBeam.SetActive(false);
    }

    public void SpawnFuelCan(Vector3 pos, Vector3 dir)
    {
        // At most fuelSpawnCount cans may spawn since the last pickup.
        if (spawnedFuel >= fuelSpawnCount)
        {
            return;
        }
            
        // Spawns only below PlayerFuelPercentToSpawn percent of base fuel, e.g. 40 of 100 is 40%,
        // under the default 50.
        if  (currentRace.Fuel / currentRace.car.baseCarFuel * 100f < PlayerFuelPercentToSpawn)
        {
            // The int overload of Random.Range returns -7 to 6, so the sideways offset is a whole
            // multiple of the perpendicular, scaled by dir's length.
            Vector3 randomOffset = Vector3.Cross(dir, Vector3.up)*UnityEngine.Random.Range(-7, 7);
            spawnedFuel++;
            Instantiate(FuelBonusPrefab, pos + randomOffset, Quaternion.identity);
        }
    }
}
