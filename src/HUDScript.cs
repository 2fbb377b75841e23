/*
 * Drives a vehicle HUD built from 3D TextMesh labels and cutoff-shaded meter meshes, reading a
 * VehicleParent each frame to show boost, RPM, speed, gear, chain count, stunt distance and
 * scores. Main caches the TextMesh components and Start sets up materials, units and fuel; Update
 * then redraws everything and copies each label's text into up to four offset shadow labels. Fuel
 * is stored in PlayerPrefs under "Fuel". Update switches a repeating FuelConsuming invoke on or
 * off as speed crosses 15, and each tick calls ManageFuel, which decrements the stored value and
 * pauses the game with a game-over object once it falls below zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class HUDScript : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// Resolved in Start from target; Update reads it unconditionally, so a target with a
    /// VehicleParent is needed.
    /// </summary>
    private VehicleParent targetScript;
    public Camera cam;
    public Transform meters;
    public Transform boostMeter;
    public Transform tempBoostMeter;
    public Transform rpmMeter;
    public Transform meterShade;
    public Transform meterBack;
    public Transform speedometer;
    public Transform speedometerShadow;
    public Transform stuntScore;
    public Transform stuntScoreShadow0;
    public Transform stuntScoreShadow1;
    public Transform stuntScoreShadow2;
    public Transform stuntScoreShadow3;
    public Transform stuntScoreSmall;
    public Transform stuntScoreShadowSmall0;
    public Transform stuntScoreShadowSmall1;
    public Transform stuntScoreShadowSmall2;
    public Transform stuntScoreShadowSmall3;
    public Transform totalScore;
    public Transform totalScoreShadow0;
    public Transform totalScoreShadow1;
    public Transform totalScoreShadow2;
    public Transform totalScoreShadow3;
    public Transform tempScore;
    public Transform tempScoreShadow0;
    public Transform tempScoreShadow1;
    public Transform tempScoreShadow2;
    public Transform tempScoreShadow3;
    public Transform gear;
    public Transform gearShadow;
    public Transform chainNumber;
    public Transform chainNumberShadow;
    /// <summary>
    /// Replacement meshes for the meter and its back, swapped in by Start for boost types 1 and 3.
    /// </summary>
    public Mesh comboostMeter;
    public Mesh comboostMeterBack;
    public GameObject comboostMeterShade;
    public GameObject comboostText;
    /// <summary>
    /// Guards FuelConsumptions so only one repeating FuelConsuming invoke is scheduled at a time.
    /// </summary>
    public bool isFuelConsume = false;
    private TextMesh speedometerText;
    private TextMesh speedometerShadowText;
    private TextMesh gearText;
    private TextMesh gearShadowText;
    private TextMesh chainNumberText;
    private TextMesh chainNumberShadowText;
    private TextMesh stuntScoreText;
    private TextMesh stuntScoreShadow0Text;
    private TextMesh stuntScoreShadow1Text;
    private TextMesh stuntScoreShadow2Text;
    private TextMesh stuntScoreShadow3Text;
    private TextMesh stuntScoreSmallText;
    private TextMesh stuntScoreSmallShadow0Text;
    private TextMesh stuntScoreSmallShadow1Text;
    private TextMesh stuntScoreSmallShadow2Text;
    private TextMesh stuntScoreSmallShadow3Text;
    private TextMesh tempScoreText;
    private TextMesh tempScoreShadow0Text;
    private TextMesh tempScoreShadow1Text;
    private TextMesh tempScoreShadow2Text;
    private TextMesh tempScoreShadow3Text;
    private TextMesh totalScoreText;
    private TextMesh totalScoreShadow0Text;
    private TextMesh totalScoreShadow1Text;
    private TextMesh totalScoreShadow2Text;
    private TextMesh totalScoreShadow3Text;
    public Light guiLight;
    /// <summary>
    /// Sine of Time.time*15, recomputed each Update and used to pulse the boost and RPM colors.
    /// </summary>
    private float timeSin;
    private Color initialBoostColor;
    private Material boostMat;
    private Material tempBoostMat;
    /// <summary>
    /// Indexed by the vehicle's boostType, so it needs an entry for every boost type in use.
    /// </summary>
    public Color[] boostColors;
    /// <summary>
    /// Holds "Drift: ", "Jump: " or empty and becomes the prefix of the stunt label.
    /// </summary>
    private string stuntIndicate;
    /// <summary>
    /// Stunt text saved when a new stunt begins, shown on the small stunt label while stuntTimer
    /// runs.
    /// </summary>
    private string stuntTextPrev;
    private bool stunting;
    private bool wasStunting;
    /// <summary>
    /// Reset to 100 on every stunting frame and decayed in Update; reaching 0 starts clearing the
    /// stunt labels.
    /// </summary>
    private float stuntTimer;
    private float stuntPos;
    /// <summary>
    /// Multiplier and suffix for distances: 1 and " m" in metric, otherwise 1.094 and " yds".
    /// </summary>
    private float distUnit;
    private string distUnit2;
    /// <summary>
    /// Multiplier from the vehicle's speed to the displayed number: with speed 10, metric gives
    /// round(35.99) = 36 and the other setting round(22.37) = 22.
    /// </summary>
    private float speedUnit;
    /// <summary>
    /// 0 or -1; at -1 the idle boost color is dimmed by 0.05 per channel.
    /// </summary>
    private float boostTypeConstant;

    public HUDScript()
    {
        fuel = 100;
    }

    public virtual void Start()
    {
        // All target-dependent setup, fuel included, runs only when a target is assigned.
        if (target)
        {
            targetScript = (VehicleParent) target.GetComponent(typeof (VehicleParent));
            // Boost types 1 and 3 use the combined meter meshes plus their shade and text objects.
            if ((targetScript.boostType == 1) || (targetScript.boostType == 3))
            {
                ((MeshFilter) meters.GetComponent(typeof (MeshFilter))).mesh = comboostMeter;
                ((MeshFilter) meterBack.GetComponent(typeof (MeshFilter))).mesh = comboostMeterBack;
                comboostMeterShade.SetActive(true);
                comboostText.SetActive(true);
            }
            InitFuel();
        }
        // Gives the boost meter a fresh material built from its current one, which Update then
        // tints and cuts off every frame.
        boostMat = new Material(boostMeter.renderer.material);
        boostMeter.renderer.material = boostMat;
        if (targetScript) boostMat.SetColor("_Color", boostColors[targetScript.boostType]);
        // Read after the boost-type color is applied, so later tints are offsets from that color.
        initialBoostColor = boostMat.GetColor("_Color");
        if ((targetScript.boostType == 1) || (targetScript.boostType == 3))
        {
            // Built from the boost meter's material, so the temp meter starts with the same shader
            // and color; other boost types hide the temp meter.
            tempBoostMat = new Material(boostMeter.renderer.material);
            tempBoostMeter.renderer.material = tempBoostMat;
        }
        else
            tempBoostMeter.gameObject.SetActive(false);
        distUnit = ControlScript.metricUnits ? 1f : 1.094f;
        distUnit2 = ControlScript.metricUnits ? " m" : " yds";
        speedUnit = ControlScript.metricUnits ? 3.599f : 2.237f;
    }

    /// <summary>
    /// Writes 100 to PlayerPrefs and reads it back, so each run with a target starts at full fuel,
    /// with the indicator shown and the low-fuel flag off.
    /// </summary>
    public virtual void InitFuel()
    {
        animator = (Animator) FuelIndicator.GetComponent(typeof (Animator));
        PlayerPrefs.SetInt("Fuel", 100);
        fuel = PlayerPrefs.GetInt("Fuel");
        FuelText.text = fuel.ToString();
        FuelIndicator.SetActive(true);
        animator.SetBool("lowFuel", false);
    }

    public virtual void ManageFuel()
    {
        // Reads the stored value rather than the field, so PlayerPrefs is the source of truth
        // between ticks.
        fuel = PlayerPrefs.GetInt("Fuel");
        fuel--;
        // Reaching 0 alone does not end the game: the next tick takes it to -1, clamps to 0,
        // activates gameOverController and sets timeScale to 0.
        if (fuel < 0)
        {
            fuel = 0;
            gameOverController.SetActive(true);
            Time.timeScale = 0;
        }
        // Plays the "PopUpCash" animation on every tick once fuel is 10 or less.
        if (fuel <= 10)
            FuelMeter.animation.Play("PopUpCash");
        FuelText.text = fuel.ToString();
        PlayerPrefs.SetInt("Fuel", fuel);
        // Below 30 sets lowFuel and above 30 clears it; at exactly 30 the flag keeps its previous
        // value.
        if (fuel < 30)
            animator.SetBool("lowFuel", true);
        if (fuel > 30)
            animator.SetBool("lowFuel", false);
    }

    public virtual void Update()
    {
        // Scale factor for shadow offsets against a 1920-wide reference, clamped to 1..2: width
        // 1280 gives 1.5, and width 2560 gives 0.75, clamped to 1.
        float xRat = Mathf.Clamp(1920/((float) Screen.width), 1, 2);
        float yRat = Mathf.Clamp(1080/((float) Screen.height), 1, 2);
        stuntTimer = Mathf.Max(0, stuntTimer - 0.02f*ControlScript.delta);
        // Remembers last frame's state so the start of a new stunt can be detected further down.
        wasStunting = stunting;
        // A drift counts once its distance rounds above 0. Coming straight from a jump, the first
        // frame only clears the indicator and stops stunting; "Drift: " is set on the next frame.
        if (targetScript.drifting && !(Mathf.Round(targetScript.driftDist) <= 0))
        {
            if (stuntIndicate == "Jump: ")
            {
                stuntIndicate = string.Empty;
                stunting = false;
            }
            else
            {
                stuntIndicate = "Drift: ";
                stunting = true;
            }
            stuntTimer = 100;
        }
        else if (!targetScript.oneGrounded && !targetScript.crashing)
        {
            if (stuntIndicate == "Drift: ")
            {
                stuntIndicate = string.Empty;
                stunting = false;
            }
            else
            {
                stuntIndicate = "Jump: ";
                stunting = true;
            }
            stuntTimer = 100;
        }
        else
            stunting = false;
        timeSin = Mathf.Sin(Time.time*15);
        // For boost types 1, 2 and 4 the constant is -1 unless boost is full (1) or boosting;
        // every other type gets 0.
        boostTypeConstant = !(((targetScript.boostType == 1) || (targetScript.boostType == 2)) ||
                              (targetScript.boostType == 4))
                                ? 0
                                : !((targetScript.boost == 1) || targetScript.boosting) ? -1 : 0;
        // Eases the cutoff 10% per frame toward 1 - boost: with boost 0.6 the target is 0.4, so a
        // cutoff of 1 moves to 0.94 on the next frame.
        boostMeter.renderer.material.SetFloat("_Cutoff",
                                              Mathf.Lerp(boostMeter.renderer.material.GetFloat("_Cutoff"),
                                                         1 - targetScript.boost, 0.1f));
        // Idle color is the initial color shifted by 0.05*boostTypeConstant. While boosting it is
        // brightened by 0.05 plus a pulse of up to 0.05, eased in at 0.02*ControlScript.delta per
        // frame.
        boostMeter.renderer.material.SetColor("_Color",
                                              Color.Lerp(boostMeter.renderer.material.GetColor("_Color"),
                                                         !targetScript.boosting
                                                             ? new Color(initialBoostColor.r + 0.05f*boostTypeConstant,
                                                                         initialBoostColor.g +
                                                                         0.05f*boostTypeConstant,
                                                                         initialBoostColor.b +
                                                                         0.05f*boostTypeConstant, 1)
                                                             : new Color(
                                                                   initialBoostColor.r + 0.05f +
                                                                   0.05f*Mathf.Abs(timeSin),
                                                                   initialBoostColor.g + 0.05f +
                                                                   0.05f*Mathf.Abs(timeSin),
                                                                   initialBoostColor.b + 0.05f +
                                                                   0.05f*Mathf.Abs(timeSin), 1), 0.02f*ControlScript.delta));
        // The temp meter follows tempBoost the same way; it is drawn 0.2 darker, and at exactly 1
        // it pulses between -0.15 and -0.10.
        if ((targetScript.boostType == 1) || (targetScript.boostType == 3))
        {
            tempBoostMeter.renderer.material.SetFloat("_Cutoff",
                                                      Mathf.Lerp(tempBoostMeter.renderer.material.GetFloat("_Cutoff"),
                                                                 1 - targetScript.tempBoost, 0.1f));
            tempBoostMeter.renderer.material.SetColor("_Color",
                                                      Color.Lerp(
                                                          tempBoostMeter.renderer.material.GetColor("_Color"),
                                                          targetScript.tempBoost != 1
                                                              ? new Color(initialBoostColor.r - 0.2f,
                                                                          initialBoostColor.g - 0.2f,
                                                                          initialBoostColor.b - 0.2f, 1)
                                                              : new Color(
                                                                    initialBoostColor.r - 0.15f +
                                                                    0.05f*Mathf.Abs(timeSin),
                                                                    initialBoostColor.g - 0.15f +
                                                                    0.05f*Mathf.Abs(timeSin),
                                                                    initialBoostColor.b - 0.15f +
                                                                    0.05f*Mathf.Abs(timeSin), 1), 0.02f*ControlScript.delta));
        }
        // Skipped while paused, since a timeScale of 0 would zero the denominator below.
        if (targetScript.hasEngine && !(Time.timeScale <= 0))
        {
            // Maps engine pitch into 0..1 between the time-scaled min and max pitch. With min 0.5,
            // max 2, pitch 1.25 and timeScale 1 the ratio is 0.5, giving cutoff 0.5 and color
            // (0.6, 0.8, 0.1 + pulse).
            float rpmRat = (targetScript.engine.pitch - targetScript.minPitch*Time.timeScale)/
                           (targetScript.maxPitch*Time.timeScale - targetScript.minPitch*Time.timeScale);
            rpmMeter.renderer.material.SetFloat("_Cutoff", 1 - rpmRat);
            rpmMeter.renderer.material.SetColor("_Color",
                                                new Color(rpmRat*1.2f, Mathf.Max(1.2f - rpmRat, 0.2f) + 0.1f,
                                                          0.1f + timeSin*0.1f*rpmRat, 1));
        }
        // Airborne speed uses the full velocity magnitude; grounded speed is the larger of
        // absolute forward and sideways speed.
        float totalSpeed = !targetScript.oneGrounded
                               ? targetScript.velMag
                               : Mathf.Max(Mathf.Abs(targetScript.forwardSpeed), Mathf.Abs(targetScript.sideSpeed));
        // Fuel use is driven by this same speed every frame, so speed crossing 15 starts or stops
        // consumption.
        FuelConsumptions(totalSpeed);
        // Capped at 9999 so the label never shows more than four digits.
        speedometerText.text = Mathf.Min(9999, Mathf.Round(totalSpeed*speedUnit)).ToString();
        if (speedometerShadow) speedometerShadowText.text = speedometerText.text;
        // Negative gears show "R", gear 0 shows "N", and positive gears show their number.
        gearText.text = targetScript.gear <= 0 ? targetScript.gear != 0 ? "R" : "N" : targetScript.gear.ToString();
        if (gearShadow) gearShadowText.text = gearText.text;
        chainNumberText.text = "x" + targetScript.boostChain.ToString();
        if (chainNumberShadow) chainNumberShadowText.text = chainNumberText.text;
        if (stunting)
        {
            // On the first stunting frame the previous stunt text is kept for the small label.
            if (!wasStunting) stuntTextPrev = stuntScoreText.text;
            // Drifts show rounded drift distance. Jumps show the larger of air distance and air
            // height, formatted with "n0" group separators and the unit suffix.
            stuntScoreText.text = stuntIndicate +
                                  (!(stuntIndicate == "Drift: ")
                                       ? Mathf.Round(Mathf.Max(targetScript.airDistance, targetScript.airHeight)*distUnit)
                                             .ToString("n0") + distUnit2
                                       : Mathf.Round(targetScript.driftDist*distUnit).ToString("n0") + distUnit2);
        }
        else if (targetScript.crashing && (stuntIndicate == "Jump: "))
            stuntScoreText.text = "Crashed";
        // Shadow groups are updated only when all four shadow transforms are assigned, matching
        // the conditional caching in Main.
        if (stuntScoreShadow0 && stuntScoreShadow1 && stuntScoreShadow2 && stuntScoreShadow3)
        {
            stuntScoreShadow0Text.text = stuntScoreText.text;
            stuntScoreShadow1Text.text = stuntScoreText.text;
            stuntScoreShadow2Text.text = stuntScoreText.text;
            stuntScoreShadow3Text.text = stuntScoreText.text;
        }
        // Once stuntTimer reaches 0, stuntPos eases toward 0.5, and after it passes 0.25 both
        // stunt texts are cleared.
        if (stuntTimer == 0)
        {
            stuntPos = Mathf.Lerp(stuntPos, 0.5f, 0.002f*ControlScript.delta);
            if (!(stuntPos <= 0.25))
            {
                stuntScoreText.text = string.Empty;
                stuntTextPrev = string.Empty;
            }
        }
        else
        {
            // While the timer runs, stuntPos eases back toward 0 and the small label keeps showing
            // the previous stunt.
            stuntPos = Mathf.Lerp(stuntPos, 0, 0.01f*ControlScript.delta);
            stuntScoreSmallText.text = stuntTextPrev;
            if (stuntScoreShadowSmall0 && stuntScoreShadowSmall1 && stuntScoreShadowSmall2 && stuntScoreShadowSmall3)
            {
                stuntScoreSmallShadow0Text.text = stuntTextPrev;
                stuntScoreSmallShadow1Text.text = stuntTextPrev;
                stuntScoreSmallShadow2Text.text = stuntTextPrev;
                stuntScoreSmallShadow3Text.text = stuntTextPrev;
            }
        }
        Vector3 vector;
        if (stuntScoreShadow0 && stuntScoreShadow1 && stuntScoreShadow2 && stuntScoreShadow3)
        {
            // The four shadows sit at +x, -y, -x and +y, each 0.012*xRat from the label, which
            // outlines the text on all sides.
            vector = stuntScoreShadow0.localPosition;
            vector.x = 0.012f*xRat;
            stuntScoreShadow0.localPosition = vector;
            vector = stuntScoreShadow1.localPosition;
            vector.y = -0.012f*xRat;
            stuntScoreShadow1.localPosition = vector;
            vector = stuntScoreShadow2.localPosition;
            vector.x = -0.012f*xRat;
            stuntScoreShadow2.localPosition = vector;
            vector = stuntScoreShadow3.localPosition;
            vector.y = 0.012f*xRat;
            stuntScoreShadow3.localPosition = vector;
        }
        if (stuntScoreShadowSmall0 && stuntScoreShadowSmall1 && stuntScoreShadowSmall2 && stuntScoreShadowSmall3)
        {
            vector = stuntScoreShadowSmall0.localPosition;
            vector.x = 0.012f*xRat;
            stuntScoreShadowSmall0.localPosition = vector;
            vector = stuntScoreShadowSmall1.localPosition;
            vector.y = -0.012f*xRat;
            stuntScoreShadowSmall1.localPosition = vector;
            vector = stuntScoreShadowSmall2.localPosition;
            vector.x = -0.012f*xRat;
            stuntScoreShadowSmall2.localPosition = vector;
            vector = stuntScoreShadowSmall3.localPosition;
            vector.y = 0.012f*xRat;
            stuntScoreShadowSmall3.localPosition = vector;
        }
        totalScoreText.text = "Score: " + targetScript.score.ToString("n0");
        // The " x chain" suffix appears only for boost types 1 and 3 with a chain above 0.
        tempScoreText.text = "Stunt: " + targetScript.tempScore.ToString("n0") +
                             (!(((targetScript.boostType == 1) || (targetScript.boostType == 3)) &&
                                (targetScript.boostChain > 0))
                                  ? string.Empty
                                  : " x " + targetScript.boostChain.ToString("n0"));
        if (totalScoreShadow0 && totalScoreShadow1 && totalScoreShadow2 && totalScoreShadow3)
        {
            totalScoreShadow0Text.text = totalScoreText.text;
            totalScoreShadow1Text.text = totalScoreText.text;
            totalScoreShadow2Text.text = totalScoreText.text;
            totalScoreShadow3Text.text = totalScoreText.text;
            vector = totalScoreShadow0.localPosition;
            vector.x = 0.012f*xRat;
            totalScoreShadow0.localPosition = vector;
            vector = totalScoreShadow1.localPosition;
            vector.y = -0.012f*xRat;
            totalScoreShadow1.localPosition = vector;
            vector = totalScoreShadow2.localPosition;
            vector.x = -0.012f*xRat;
            totalScoreShadow2.localPosition = vector;
            vector = totalScoreShadow3.localPosition;
            vector.y = 0.012f*xRat;
            totalScoreShadow3.localPosition = vector;
        }
        if (tempScoreShadow0 && tempScoreShadow1 && tempScoreShadow2 && tempScoreShadow3)
        {
            tempScoreShadow0Text.text = tempScoreText.text;
            tempScoreShadow1Text.text = tempScoreText.text;
            tempScoreShadow2Text.text = tempScoreText.text;
            tempScoreShadow3Text.text = tempScoreText.text;
            vector = tempScoreShadow0.localPosition;
            vector.x = 0.012f*xRat;
            tempScoreShadow0.localPosition = vector;
            vector = tempScoreShadow1.localPosition;
            vector.y = -0.012f*xRat;
            tempScoreShadow1.localPosition = vector;
            vector = tempScoreShadow2.localPosition;
            vector.x = -0.012f*xRat;
            tempScoreShadow2.localPosition = vector;
            vector = tempScoreShadow3.localPosition;
            vector.y = 0.012f*xRat;
            tempScoreShadow3.localPosition = vector;
        }
    }

    /// <summary>
    /// Also clears a stale lowFuel flag whenever fuel is above 30.
    /// </summary>
    public virtual void FuelConsumptions(float speed)
    {
        if (animator.GetBool("lowFuel") && fuel > 30)
            animator.SetBool("lowFuel", false);
        // At speed 15 or more, schedules FuelConsuming after 1 second and then every 2 seconds.
        // Dropping below 15 cancels it, and the flag keeps repeated frames from stacking invokes.
        if (!(speed < 15) && !isFuelConsume)
        {
            isFuelConsume = true;
            InvokeRepeating("FuelConsuming", 1f, 2f);
        }
        if (!(speed >= 15) && isFuelConsume)
        {
            isFuelConsume = false;
            CancelInvoke("FuelConsuming");
        }
    }

    /// <summary>
    /// Called through InvokeRepeating by its name string, so renaming it breaks fuel consumption.
    /// </summary>
    public virtual void FuelConsuming()
    {
        Debug.Log(" fuelConsuming ");
        ManageFuel();
    }

    public virtual void OnGUI()
    {
    }

    /// <summary>
    /// Caches the TextMesh of each label. Update uses the main labels without null checks, so this
    /// must run before the first Update. Shadow TextMeshes are fetched only for shadows that are
    /// assigned.
    /// </summary>
    public virtual void Main()
    {
        speedometerText = (TextMesh) speedometer.GetComponent(typeof (TextMesh));
        if (speedometerShadow) speedometerShadowText = (TextMesh) speedometerShadow.GetComponent(typeof (TextMesh));
        gearText = (TextMesh) gear.GetComponent(typeof (TextMesh));
        if (gearShadow) gearShadowText = (TextMesh) gearShadow.GetComponent(typeof (TextMesh));
        chainNumberText = (TextMesh) chainNumber.GetComponent(typeof (TextMesh));
        if (chainNumberShadow) chainNumberShadowText = (TextMesh) chainNumberShadow.GetComponent(typeof (TextMesh));
        stuntScoreText = (TextMesh) stuntScore.GetComponent(typeof (TextMesh));
        if (stuntScoreShadow0) stuntScoreShadow0Text = (TextMesh) stuntScoreShadow0.GetComponent(typeof (TextMesh));
        if (stuntScoreShadow1) stuntScoreShadow1Text = (TextMesh) stuntScoreShadow1.GetComponent(typeof (TextMesh));
        if (stuntScoreShadow2) stuntScoreShadow2Text = (TextMesh) stuntScoreShadow2.GetComponent(typeof (TextMesh));
        if (stuntScoreShadow3) stuntScoreShadow3Text = (TextMesh) stuntScoreShadow3.GetComponent(typeof (TextMesh));
        stuntScoreSmallText = (TextMesh) stuntScoreSmall.GetComponent(typeof (TextMesh));
        if (stuntScoreShadowSmall0)
            stuntScoreSmallShadow0Text = (TextMesh) stuntScoreShadowSmall0.GetComponent(typeof (TextMesh));
        if (stuntScoreShadowSmall1)
            stuntScoreSmallShadow1Text = (TextMesh) stuntScoreShadowSmall1.GetComponent(typeof (TextMesh));
        if (stuntScoreShadowSmall2)
            stuntScoreSmallShadow2Text = (TextMesh) stuntScoreShadowSmall2.GetComponent(typeof (TextMesh));
        if (stuntScoreShadowSmall3)
            stuntScoreSmallShadow3Text = (TextMesh) stuntScoreShadowSmall3.GetComponent(typeof (TextMesh));
        tempScoreText = (TextMesh) tempScore.GetComponent(typeof (TextMesh));
        if (tempScoreShadow0) tempScoreShadow0Text = (TextMesh) tempScoreShadow0.GetComponent(typeof (TextMesh));
        if (tempScoreShadow1) tempScoreShadow1Text = (TextMesh) tempScoreShadow1.GetComponent(typeof (TextMesh));
        if (tempScoreShadow2) tempScoreShadow2Text = (TextMesh) tempScoreShadow2.GetComponent(typeof (TextMesh));
        if (tempScoreShadow3) tempScoreShadow3Text = (TextMesh) tempScoreShadow3.GetComponent(typeof (TextMesh));
        totalScoreText = (TextMesh) totalScore.GetComponent(typeof (TextMesh));
        if (totalScoreShadow0) totalScoreShadow0Text = (TextMesh) totalScoreShadow0.GetComponent(typeof (TextMesh));
        if (totalScoreShadow1) totalScoreShadow1Text = (TextMesh) totalScoreShadow1.GetComponent(typeof (TextMesh));
        if (totalScoreShadow2) totalScoreShadow2Text = (TextMesh) totalScoreShadow2.GetComponent(typeof (TextMesh));
        if (totalScoreShadow3) totalScoreShadow3Text = (TextMesh) totalScoreShadow3.GetComponent(typeof (TextMesh));
    }

    #region Fuel Management

    public Text FuelText;
    /// <summary>
    /// Mirrors the PlayerPrefs "Fuel" value; ManageFuel overwrites it from PlayerPrefs before each
    /// decrement.
    /// </summary>
    public int fuel;
    /// <summary>
    /// Fetched in InitFuel, so FuelConsumptions and ManageFuel need InitFuel to have run first.
    /// </summary>
    private Animator animator;
    public GameObject gameOverController;
    public GameObject FuelIndicator;
    public GameObject FuelMeter;

    #endregion
}
