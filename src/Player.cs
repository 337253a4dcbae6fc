/*
 * Controls the player ship. Awake finds its child lights, trail, shield and particles and builds
 * the collider; Init then turns on gravity and input. Each frame, touch and key presses become
 * sideways pushes, velocity is clamped, leaving the camera view ends the game, and Energy drains
 * while invincible. Obstacle contact goes through Hurt, which spends a shield first and then Hp,
 * followed by a blink that blocks further hits. Much of the state lives on GameManager.Instance
 * (Hp, Energy, gameOver, scene colors). Prop and SideWall read this ship's tag and its invincible
 * and DebugModel flags.
 */
using System.Collections;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using DynamicLight2D;
using UnityEngine;

public class Player : MonoBehaviour
{
    [HideInInspector] public PlayerLight playerLight;
    [Header("控制开关")] public bool inputEnable = true;
    [Header("下坠力系数")] public float downForceRatio = 1;
    [Header("上升力系数")] public float upForceRatio = 1;
    [Header("水平力系数")] public float horForceRatio = 1;
    [Header("呼吸灯间隔")] public int birthInterval = 2;


    /// <summary>
    /// Vertical speed forced on the ship while invincible; SlowSpeed cuts it briefly and restores
    /// it from initSpeed.
    /// </summary>
    private float sprintSpeed = 10;
    private float downForce = 50;
    private float maxDownVelocity = 5;
    /// <summary>
    /// With upForceRatio 1, each tap pushes up by 10 × 1 × 40 = 400.
    /// </summary>
    private float upForce = 10;
    /// <summary>
    /// With horForceRatio 1, each tap pushes sideways by 70.
    /// </summary>
    private float horForce = 70;
    [HideInInspector] public SpriteRenderer Trail;
    [HideInInspector] public SpriteRenderer birthSprite;
    [HideInInspector] public DynamicLight dynamicLight;
    [HideInInspector] public ParticleSystem TrailParticle;
    [HideInInspector] public ParticleSystem TrailParticle1;
    private PolygonCollider2D collider;
    public Rigidbody2D rigidbody;
    private ParticleSystem deadParticle;
    private Texture[] deadParticleImgArr;
    /// <summary>
    /// Set by SetShield; one hit clears it instead of costing Hp.
    /// </summary>
    private bool haveShield;
    private GameObject shield;
    /// <summary>
    /// Target state of the head light; ShipRigidbody fades the light's alpha toward 1 or 0.
    /// </summary>
    private bool HeadLight;
    [HideInInspector] public int deadTimes;
    [HideInInspector] public float width;
    [HideInInspector] public float height;
    /// <summary>
    /// While true the ship sprints upward, ignores input and hits, and its collider is a trigger.
    /// </summary>
    [HideInInspector] public bool invincible;
    [HideInInspector] public bool DebugModel;
    private ParticleSystem shieldParticle;
    /// <summary>
    /// True while Blink's fade cycle runs; Hurt ignores hits meanwhile.
    /// </summary>
    private bool blink;
    private Vector3 initRotate;
    /// <summary>
    /// Set by Init; until then input and the trail colour updates are off.
    /// </summary>
    private bool initEnable;
    /// <summary>
    /// When true, leaving the camera view ends the game; ResetPosition clears it for two seconds.
    /// </summary>
    public bool cameraDead = true;
    private float initSpeed;
    /// <summary>
    /// Next index into the scene colours, used by BirthLight.
    /// </summary>
    int colorIndex;

    void Awake()
    {
        dynamicLight = transform.Find("2DLight").GetComponent<DynamicLight>();
        deadParticle = GameObject.Find("DeadParticle").GetComponent<ParticleSystem>();
        Trail = transform.Find("TrailPar/Trail").GetComponent<SpriteRenderer>();
        birthSprite = transform.Find("BreathLight").GetComponent<SpriteRenderer>();
        shieldParticle = transform.Find("ShieldParticle").GetComponent<ParticleSystem>();
        // Refresh needs birthSprite, found just above, and builds the collider that SetInvincible
        // and SetSuspension use later.
        Refresh();
        playerLight = GetComponent<PlayerLight>();
        rigidbody = GetComponent<Rigidbody2D>();
        deadParticleImgArr = Resources.LoadAll<Texture>("Images/Trail");
        TrailParticle = transform.Find("TrailPar/TrailParticle").GetComponent<ParticleSystem>();
        TrailParticle1 = transform.Find("TrailPar/TrailParticle1").GetComponent<ParticleSystem>();
        // Zero gravity keeps the ship hovering until Init sets 0.5.
        rigidbody.gravityScale = 0;
        height = GetComponent<SpriteRenderer>().size.y;
        width = GetComponent<SpriteRenderer>().size.x;
        // InitShield scales the shield from height and width, so it must run after they are read.
        InitShield();
        initRotate = transform.localEulerAngles;
        // Kept so SlowSpeed can restore the sprint speed afterwards.
        initSpeed = sprintSpeed;
    }

    void Start()
    {
    }

    /// <summary>
    /// Starts play: turns on gravity, starts the endless BirthLight colour cycle and opens input.
    /// In debug mode the polygon collider is also switched off.
    /// </summary>
    public void Init()
    {
        rigidbody.gravityScale = 0.5f;
        if (DebugModel && GetComponent<PolygonCollider2D>() != null)
        {
            GetComponent<PolygonCollider2D>().enabled = false;
        }

        BirthLight();
        initEnable = true;
        inputEnable = true;
    }

    void Update()
    {
        InputOnTouch();
        ShipRigidbody();
        CheckShipPosition();
        InputOnComputer();

        // Energy drains at half a unit per second: starting from 3 it lasts 6 seconds. Then
        // invincibility ends and Energy is pinned at 0 in case the last step went below it.
        if (invincible && Config.Game.BeginGame)
        {
            GameManager.Instance.Energy -= Time.deltaTime / 2f;
            if (GameManager.Instance.Energy <= 0)
            {
                SetInvincible(false);
                GameManager.Instance.Energy = 0;
            }
        }
    }

    /// <summary>
    /// Uses the same gates as InputOnTouch. If both sides go down in one frame, A or Left Arrow
    /// wins.
    /// </summary>
    void InputOnComputer()
    {
        if (Config.Setting.Pause
            || GameManager.Instance.gameOver
            || invincible
            || !inputEnable
            || !initEnable)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            FlyLeft();
        }
        else if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            FlyRight();
        }
    }

    //边界物理，飞机重力碰撞,水平套装
    void ShipRigidbody()
    {
        // Clamps each axis to [-5, 5]; for example, (7, -9) becomes (5, -5).
        float x = Mathf.Max(-5, rigidbody.velocity.x);
        x = Mathf.Min(5, x);
        float y = Mathf.Max(-5, rigidbody.velocity.y);
        y = Mathf.Min(5, y);
        rigidbody.velocity = new Vector2(x, y);


        // Applied after the clamp, so the sprint speed of 10 is not limited by it.
        if (invincible)
        {
            rigidbody.velocity = new Vector2(0, sprintSpeed);
        }


        // The shield circles the ship at 50 degrees per second.
        shield.transform.RotateAround(transform.position, new Vector3(0, 0, 1), -Time.deltaTime * 50);
        // Alpha moves by one unit per second, so a full fade on or off takes about a second.
        if (HeadLight && dynamicLight.LightColor.a < 1)
        {
            dynamicLight.LightColor += new Color(0, 0, 0, Time.deltaTime);
        }
        else if (!HeadLight && dynamicLight.LightColor.a > 0)
        {
            dynamicLight.LightColor -= new Color(0, 0, 0, Time.deltaTime);
        }
    }

    void CheckShipPosition()
    {
        if (cameraDead)
        {
            // orthographicSize is half the view height, so this fires once the ship drops below
            // the bottom edge. Example: camera y 20, size 5, ship y 14.9 gives 5.1 > 5.
            if (Camera.main.transform.position.y - transform.position.y > Camera.main.orthographicSize)
            {
                GameManager.Instance.GameOver();
            }

            // Off either side of the view, in screen pixels.
            float screenX = Camera.main.WorldToScreenPoint(transform.position).x;
            if (screenX > Screen.width || screenX < 0)
            {
                GameManager.Instance.GameOver();
            }
        }
    }

    void FixedUpdate()
    {
        // Once Init has run, the trail takes the scene's current colour every physics step.
        if (initEnable)
            TrailParticle.startColor = GameManager.Instance.gameScene.GetCurrColor();
    }

    void InitShield()
    {
        shield = transform.Find("Shield").gameObject;
        shield.SetActive(false);
        // Scales the shield by the ship's larger side: a ship 2.7 units across gets scale 0.8.
        float size = 0.8f * Mathf.Max(height, width) / 2.7f;
        shield.transform.localScale = new Vector3(size, size, size);
    }

    void InputOnTouch()
    {
        //过滤ui
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }

        // Ignores input while paused, after game over, while invincible, or before Init.
        if (Config.Setting.Pause
            || GameManager.Instance.gameOver
            || invincible
            || !inputEnable
            || !initEnable)
        {
            return;
        }

        // Only a single touch counts, and only as it begins. A touch exactly on the screen's
        // middle column does nothing.
        if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
        {
            if (Input.touches[0].position.x < Screen.width / 2)
            {
                FlyLeft();
            }
            else if (Input.touches[0].position.x > Screen.width / 2)
            {
                FlyRight();
            }
        }
    }

    /// <summary>
    /// Any rightward speed is cancelled first so the left push is not eaten by it. With both ratios
    /// at 1 the force is (-70, 400), and ShipRigidbody later clamps the resulting velocity to 5 per
    /// axis.
    /// </summary>
    public void FlyLeft()
    {
        if (rigidbody.velocity.x > 0)
        {
            rigidbody.velocity = new Vector2(0, rigidbody.velocity.y);
        }

        rigidbody.AddForce(new Vector2(-horForce * horForceRatio, upForce * upForceRatio * 40));

        GameManager.Instance.gameScene.OpenKeyAssistant(0);
    }

    /// <summary>
    /// Mirror of FlyLeft with a positive sideways push.
    /// </summary>
    public void FlyRight()
    {
        if (rigidbody.velocity.x < 0)
        {
            rigidbody.velocity = new Vector2(0, rigidbody.velocity.y);
        }

        rigidbody.AddForce(new Vector2(horForce * horForceRatio, upForce * upForceRatio * 40));
        GameManager.Instance.gameScene.OpenKeyAssistant(1);
    }

    /// <summary>
    /// Debug mode drops the Player tag, so props and side walls, which test that tag, stop reacting
    /// to the ship.
    /// </summary>
    public void SetDebugModel(bool _value)
    {
        DebugModel = _value;
        gameObject.tag = DebugModel ? Config.Tag.Untagged : Config.Tag.Player;
    }

    /// <summary>
    /// Stay callbacks call Hurt on every physics step of contact; the blink guard in Hurt spaces
    /// the losses about a second apart.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.collider.tag == Config.Tag.obstacle && !GameManager.Instance.gameOver)
        {
            Hurt();
        }
    }

    /// <summary>
    /// Catches trigger contacts, for example while invincibility makes the ship's own collider a
    /// trigger.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == Config.Tag.obstacle && !GameManager.Instance.gameOver)
        {
            Hurt();
        }
    }

    /// <summary>
    /// Turns half a turn over 1 s, waits 0.5 s, then finishes the turn in 0.2 s. Writing initRotate
    /// back afterwards keeps the angle from staying at +360.
    /// </summary>
    public void RotateSelf()
    {
        transform.DOLocalRotate(new Vector3(initRotate.x, initRotate.y, initRotate.z + 180), 1f, RotateMode.Fast)
            .onComplete = () =>
        {
            transform.DOLocalRotate(new Vector3(initRotate.x, initRotate.y, initRotate.z + 360), 0.2f, RotateMode.Fast)
                .SetDelay(0.5f).onComplete = () => { transform.localEulerAngles = initRotate; };
        };
    }

    public void Hurt()
    {
        if (invincible || DebugModel || blink)
            return;
        if (GetComponent<Obstacle>() != null && GetComponent<Obstacle>().touchBreak)
            return;
        // The shield absorbs the hit, plays its burst and gives about a second of blink immunity.
        if (haveShield)
        {
            SetShield(false);
            Blink(1);
            return;
        }

        // With Hp left, one point is lost and the ship blinks. At 0 the rotation lock is released
        // and one of the first three shake presets plays at random.
        if (GameManager.Instance.Hp > 0)
        {
            GameManager.Instance.Hp--;
            Blink(1);
        }
        else
        {
            rigidbody.constraints = RigidbodyConstraints2D.None;
            ShakePreset p = ProCamera2DShake.Instance.ShakePresets[Random.Range(0, 3)];
            ProCamera2DShake.Instance.Shake(p);
        }
    }

    /// <summary>
    /// Restarts the trail animation and particles in the scene's current colour.
    /// </summary>
    public void Throttle()
    {
        Trail.GetComponent<Animator>().SetTrigger("Trail");
        TrailParticle.Play();
        TrailParticle.startColor = GameManager.Instance.gameScene.GetCurrColor();
    }

    /// <summary>
    /// Syncs the UI toggle with the flag. Entering lets the current level react; leaving stops the
    /// camera shake. The collider turns into a trigger so obstacles are passed through instead of
    /// blocking the ship.
    /// </summary>
    public void SetInvincible(bool _invincible = true)
    {
        invincible = _invincible;
        UIManager.Instance.GetUI<GameUI>(Config.UIPrefab.GameUI).togInvincible.isOn = _invincible;
        if (_invincible)
        {
            GameManager.Instance.levelManager.currLevel.PlayerInvincible();
        }
        else
        {
            ProCamera2DShake.Instance.StopShaking();
        }

        Trail.GetComponent<Animator>().SetBool("Invincible", _invincible);
        SetSprint(_invincible);
        collider.isTrigger = _invincible;
    }

    /// <summary>
    /// Camera shake, the invincible particles and a looping trail all follow the one flag.
    /// </summary>
    public void SetSprint(bool _enable)
    {
        GameManager.Instance.cameraManager.SetCameraShake(_enable);
        GameManager.Instance.gameScene.SetInvincibleParticle(_enable);
        SetTrailParticle(_enable, _enable);
    }

    public void Dead()
    {
        SetHeadLights(false);
        // The death particle is a separate object, so it is placed and coloured before the ship is
        // deactivated.
        deadParticle.transform.position = transform.position;
        deadParticle.startColor = GameManager.Instance.gameScene.GetCurrColor();
        deadParticle.Play(true);
        gameObject.SetActive(false);
        UIManager.Instance.GetUI<BackGroundUI>(Config.UIPrefab.BackGroundUI).ChangeBackGround();

        deadTimes++;
    }

    public void Live()
    {
        // The ship comes back with the constraints it starts its first game with: x is free.
        rigidbody.constraints = RigidbodyConstraints2D.None;
        transform.localEulerAngles = Vector3.zero;
        // Returns to x 0 at the birth point's height, then resets the rest level's treasure box
        // and state.
        transform.position = new Vector2(0, GameManager.Instance.levelManager.birthPoint.transform.position.y);
        gameObject.SetActive(true);
        GameManager.Instance.levelManager.levelRestD.GetComponent<LevelRest>().SetTreasureBoxState(true);
        GameManager.Instance.levelManager.levelRestD.GetComponent<LevelRest>().RestLevelReset();
    }

    /// <summary>
    /// Suspended means no speed, no gravity and no collider. Releasing restores gravity 0.5 and the
    /// collider.
    /// </summary>
    public void SetSuspension(bool _enable)
    {
        rigidbody.velocity = Vector2.zero;
        rigidbody.gravityScale = _enable ? 0 : 0.5f;
        collider.enabled = !_enable;
    }

    /// <summary>
    /// Endless loop: fades toward the midpoint of the next scene colour and the current glow colour
    /// at alpha 0, then to that next colour, then calls itself. With birthInterval 2 each half
    /// takes 1 s. colorIndex wraps, so three colours run 0, 1, 2, 0.
    /// </summary>
    public void BirthLight()
    {
        Color color = GameManager.Instance.gameScene.colors[colorIndex];
        colorIndex++;
        if (colorIndex >= GameManager.Instance.gameScene.colors.Length)
            colorIndex = 0;
        Color c = (color + birthSprite.color) / 2;
        c = new Color(c.r, c.g, c.b, 0);
        birthSprite.DOColor(c, birthInterval / 2).onComplete = () =>
        {
            birthSprite.DOColor(color, birthInterval / 2).onComplete = () => { BirthLight(); };
        };
    }

    /// <summary>
    /// Each call fades ship and glow out and back in, 0.125 s each way, then recurses with 0.25 s
    /// less. Blink(1) therefore runs four cycles over about a second, and blink stays true until a
    /// call reaches 0.
    /// </summary>
    public void Blink(float _time = 1)
    {
        blink = true;
        if (_time <= 0)
        {
            blink = false;
            return;
        }

        _time -= 0.25f;
        birthSprite.DOFade(0, 0.125f);
        GetComponent<SpriteRenderer>().DOFade(0, 0.125f).onComplete = () =>
        {
            birthSprite.DOFade(1, 0.125f);
            GetComponent<SpriteRenderer>().DOFade(1, 0.125f).onComplete = () => { Blink(_time); };
        };
    }

    public void SetTrailParticle(bool _enable, bool _loop)
    {
        // loop is set before Play or Stop, so the emission started here uses it.
        TrailParticle.loop = _loop;
        if (_enable)
        {
            TrailParticle.Play();
        }
        else
        {
            TrailParticle.Stop();
        }
    }

    public void Refresh()
    {
        // Loads Images/Ship/Ship{n}-1 for the hull and -2 for the glow, where n is the saved ship
        // index (0 if none is saved); index 2 gives Ship2-1.
        GetComponent<SpriteRenderer>().sprite =
            Resources.Load<Sprite>("Images/Ship/Ship" + PlayerPrefs.GetInt(Config.PlayerPrefs.SelectShipIndex) +
                                   "-1");
        birthSprite.sprite =
            Resources.Load<Sprite>("Images/Ship/Ship" + PlayerPrefs.GetInt(Config.PlayerPrefs.SelectShipIndex) +
                                   "-2");
        collider = GetComponent<PolygonCollider2D>();
        if (collider != null)
        {
            // The collider is replaced so its polygon is rebuilt from the new sprite.
            Destroy(collider);
        }

        collider = gameObject.AddComponent<PolygonCollider2D>();
    }

    /// <summary>
    /// Losing the shield plays a burst particle; gaining it only shows the shield object.
    /// </summary>
    public void SetShield(bool _enable)
    {
        haveShield = _enable;
        shield.SetActive(_enable);
        if (!_enable)
        {
            shieldParticle.Play();
        }
    }

    public void SetHeadLights(bool _enable)
    {
        HeadLight = _enable;
    }

    /// <summary>
    /// Cuts sprint speed to a third for 0.1 s (10 becomes about 3.33), then restores it from
    /// initSpeed. Run it with StartCoroutine.
    /// </summary>
    public IEnumerator SlowSpeed(float _velocity)
    {
        sprintSpeed = sprintSpeed / 3;
        yield return new WaitForSeconds(0.1f);
        sprintSpeed = initSpeed;
    }

    public void RefreshShipInfo()
    {
        ResetPosition();
        ShipModel model = Tools.GetShipInfo(PlayerPrefs.GetInt(Config.PlayerPrefs.SelectShipIndex));
        GameManager.Instance.maxHp = model.MaxHp;
        // Clamps Hp to the new ship's maximum: Hp 5 with MaxHp 3 becomes 3.
        GameManager.Instance.Hp = Mathf.Min(GameManager.Instance.Hp, model.MaxHp);
        GetComponent<SpriteRenderer>().sprite =
            Resources.Load<Sprite>("Images/Ship/Ship" + PlayerPrefs.GetInt(Config.PlayerPrefs.SelectShipIndex) +
                                   "-1");
        birthSprite.sprite =
            Resources.Load<Sprite>("Images/Ship/Ship" + PlayerPrefs.GetInt(Config.PlayerPrefs.SelectShipIndex) +
                                   "-2");
        // The trigger state carries over to the new collider, so an active invincibility stays in
        // effect.
        bool isTrigger = collider.isTrigger;
        Destroy(collider);
        collider = gameObject.AddComponent<PolygonCollider2D>();
        collider.isTrigger = isTrigger;
    }

    /// <summary>
    /// Turns off the out-of-view check so moving the ship and resetting the level cannot end the
    /// game, then turns it back on 2 s later.
    /// </summary>
    public void ResetPosition()
    {
        cameraDead = false;
        transform.position = new Vector2(0, GameManager.Instance.levelManager.birthPoint.transform.position.y);
        GameManager.Instance.levelManager.ResetLevel();
        SetCameraDeadTrue(2);
    }

    /// <summary>
    /// A time of 0 sets the flag at once; any other value waits that many seconds in a coroutine.
    /// </summary>
    void SetCameraDeadTrue(float _time = 0)
    {
        if (_time == 0)
        {
            cameraDead = true;
        }
        else
        {
            StartCoroutine(SetCameraDeadTrue_IE(_time));
        }
    }

    IEnumerator SetCameraDeadTrue_IE(float _time)
    {
        yield return new WaitForSeconds(_time);
        cameraDead = true;
    }
}
