/*
 * Moves the player each frame from the Input System movement action and reacts to trigger contacts
 * reported by its PlayerHitbox. A contact with a Projectile-tagged collider outside the immunity
 * window raises OnHit, starts immunity, removes a hit point and destroys the projectile. At zero
 * hp HandleDeath is called; otherwise a DOTween sequence wiggles the body sprite and pulses a
 * white-mix material value. Awake must build the input actions and find the hitbox before OnEnable
 * subscribes to them and enables them.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerController : MonoBehaviour, PlayerInputActions.IPlayerActions
{
    // Movement
    private Vector3 playerMovementDirection;
    private PlayerInputActions input;

    // State
    [SerializeField] private PlayerHitbox hitbox;

    [SerializeField] private GameObject playerMainBody;
    private SpriteRenderer playerRenderer;

    private Vector3 originalLocalPos;

    public event Action OnHit;

    [ReadOnly] public float immunityTimer = 0;

    [ReadOnly] public bool isImmune = false;


    // Hit Animation
    [Header("Hit Animation")]
    [SerializeField] private float hitDuration = 0.3f;
    [SerializeField] private int wiggleVibrato = 2;
    [SerializeField] private float wiggleAmplitude = 0.1f;
    [SerializeField] private float flashCount = 0.4f;
    [SerializeField] private float flashStrength = 0.8f;

    // Player Attribute
    [Header("Player Attribute")]
    [SerializeField] private float speed = 10f;
    [SerializeField] private int hp = 5;
    [SerializeField] private float immunityTime = 2.0f;

    

    private Sequence hitSequence;

    void Awake()
    {
        if (hitbox == null)
        {
            hitbox = GetComponentInChildren<PlayerHitbox>();
        }
        originalLocalPos = transform.localPosition;
        input = new PlayerInputActions();

        playerRenderer = playerMainBody.GetComponent<SpriteRenderer>();
    }

    void Start()
    {
    }

    void Update()
    {
        Vector2 readVector = input.Player.Movement.ReadValue<Vector2>();
        Vector3 moveVector = new Vector3(readVector.x, readVector.y, 0);

        // Translate defaults to local space, so movement follows this object's rotation;
        // multiplying by deltaTime keeps the speed in units per second.
        transform.Translate(speed * Time.deltaTime * moveVector);

        if (isImmune)
        {
            // Immunity ends on the first frame the timer reaches zero, about two seconds after a
            // hit with the default immunityTime.
            immunityTimer -= Time.deltaTime;
            if (immunityTimer <= 0)
            {
                isImmune = false;
            }
        }
    }

    void OnEnable()
    {
        hitbox.OnHit += HandleHit;
        input.Player.Enable();
    }

    void OnDisable()
    {
        hitbox.OnHit -= HandleHit;
        input.Player.Disable();
    }

    public void OnMovement(InputAction.CallbackContext context)
    {
        playerMovementDirection = context.ReadValue<Vector2>();
    }

    public void OnShootBasic(InputAction.CallbackContext context)
    {
    }

    private void HandleHit(Collider2D other)
    {
        if (other.CompareTag("Projectile"))
        {
            // Projectiles that touch the player while it is immune are left alive.
            if (isImmune)
            {
                return;
            }

            TakeDamage();
            Destroy(other.gameObject);
        }
    }

    private void TakeDamage()
    {
        // OnHit fires before hp drops, so subscribers such as the camera shake also run on the
        // fatal hit.
        OnHit?.Invoke();
        immunityTimer = immunityTime;
        isImmune = true;

        hp--;

        if (hp <= 0)
        {
            HandleDeath();
        }
        else
        {
            PlayHitAnimation();
        }
    }

    private void HandleDeath()
    {
        // Death state
    }

    [ContextMenu("Play Hit Animation")]
    public void PlayHitAnimation()
    {
        // Stops a sequence still running from an earlier hit, so two sequences never drive the
        // body at once.
        hitSequence?
            .Kill();

        // The shake lasts hitDuration and the flash lasts immunityTime, and both start together,
        // so the sequence and its RestoreVisuals callback end with the longer of the two.
        hitSequence = DOTween.Sequence()
            .Join(
                playerMainBody.transform.DOShakePosition(hitDuration, new Vector3(wiggleAmplitude, 0, 0), wiggleVibrato, 0, false, true)
                .SetRelative())
            .Join(
                DOTween.To(
                    () => 0f,
                    value => ApplyFlash(value),
                    1f,
                    immunityTime
                )
                .SetEase(Ease.Linear));
        hitSequence.OnComplete(RestoreVisuals);
    }

    void ApplyFlash(float t)
    {
        // t runs from 0 to 1; with flashCount 0.4 the sine's argument peaks at 0.4π, so the mix
        // rises steadily to about 0.95 × 0.8 ≈ 0.76 and only returns to zero when RestoreVisuals
        // clears it.
        float flashValue = Mathf.Abs(Mathf.Sin(flashCount * t * Mathf.PI)) * flashStrength;
        // Reading .material gives this renderer its own material instance, so other sprites that
        // share the material are not tinted.
        playerRenderer.material.SetFloat("_WhiteMix", flashValue);
    }

    void RestoreVisuals()
    {
        playerRenderer.material.SetFloat("_WhiteMix", 0f);
    }
}
