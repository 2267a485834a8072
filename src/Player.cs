/*
 * Stores the Carrier's starting position and rotation in Start. On restart or continue input it
 * restores them and raises EventOnPlayerReseted, so dependents such as followers and shooting
 * reset too.
 */
using System;
using UnityEngine;

public class Player : Singleton<Player>
{
    private Carrier motor;

    [SerializeField]
    private PlayerShooting playerShooting;

    public PlayerShooting PlayerShooting { get { return playerShooting; } }

    public event Action EventOnPlayerReseted;

    private Pose startPose;

    protected override void Awake()
    {
        base.Awake();

        // Restart and continue both take the same reset path.
        InputManager.Instance.EventOnRestartGame += OnReset;
        InputManager.Instance.EventOnContinueGame += OnReset;
    }

    private void Start()
    {
        motor = GetComponent<Carrier>();

        startPose.position = motor.transform.position;
        startPose.rotation = motor.transform.rotation;
    }

    private void OnReset()
    {
        motor.transform.position = startPose.position;
        motor.transform.rotation = startPose.rotation;
        EventOnPlayerReseted?.Invoke();
    }
}
