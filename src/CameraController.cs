/*
 * Shakes this object's position whenever the referenced player raises its hit event, subscribing
 * while enabled and unsubscribing while disabled. Each new hit ends any shake still running before
 * starting a fresh one.
 */
using DG.Tweening;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField] private PlayerController playerController;

    [SerializeField] private float shakeDuration = 4f;
    [SerializeField] private float shakeFactor = 10f;
    [SerializeField] private int shakeVibrato = 5;

    private Sequence hitSequence;

    void Start()
    {
    }

    void Update()
    {
    }

    void OnEnable()
    {
        playerController.OnHit += ShakeCamera;
    }

    void OnDisable()
    {
        playerController.OnHit -= ShakeCamera;
    }

    private void ShakeCamera()
    {
        // Completing, rather than just killing, snaps the previous shake to its end state before
        // the new one begins, so offsets from two shakes never pile up.
        hitSequence?
            .Kill(true);

        hitSequence = DOTween.Sequence()
            .Join(
                transform.DOShakePosition(
                    shakeDuration, new Vector3(shakeFactor, shakeFactor, 0f),
                        shakeVibrato, 90f, false, true)
                        .SetRelative(false));
    }
}
