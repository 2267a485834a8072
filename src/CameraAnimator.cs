/*
 * Fires the camera animator's Shake trigger each time a bullet hits a wall.
 */
using UnityEngine;

public class CameraAnimator : MonoBehaviour
{
    [SerializeField]
    private Animator animator;

    public const string shake = "Shake";

    private void Awake()
    {
        BulletsManager.Instance.EventOnBulletHitWall += OnBulletHitWall;
    }

    private void OnBulletHitWall()
    {
        animator.SetTrigger(shake);
    }
}
