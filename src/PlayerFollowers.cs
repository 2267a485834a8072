/*
 * Parents a set of follower transforms to the player when an island transition ends, and on player
 * reset detaches them and returns them to their first recorded poses. Poses are captured only at
 * the first attach, so every reset returns them to that original placement.
 */
using UnityEngine;

public class PlayerFollowers : MonoBehaviour
{
    [SerializeField] private Transform[] followers;

    private bool isFollowingPlayer;
    private Pose[] followerPoses;
    private Player player;

    private void Start()
    {
        Level.Instance.EventOnEndIslandTransition += OnIslandTransitionEnded;
        player = GetComponent<Player>();
        player.EventOnPlayerReseted += OnReset;
    }


    public void OnReset()
    {
        isFollowingPlayer = false;
        // Before the first transition there are no poses to restore.
        if (followerPoses == null)
            return;

        for (int i = 0; i < followers.Length; i++)
        {
            var follower = followers[i];
            // Detaching first lets the world pose below apply without a parent offset.
            follower.SetParent(null);
            follower.position = followerPoses[i].position;
            follower.rotation = followerPoses[i].rotation;
        }
    }

    public void OnIslandTransitionEnded()
    {
        // Repeated transition events while already attached are ignored.
        if (!isFollowingPlayer)
        {
            isFollowingPlayer = true;

            bool isPositionUnknown = followerPoses == null;
            if (isPositionUnknown)
                followerPoses = new Pose[followers.Length];

            for (int i = 0; i < followers.Length; i++)
            {
                Transform follower = followers[i];

                if (isPositionUnknown)
                {
                    followerPoses[i].position = follower.position;
                    followerPoses[i].rotation = follower.rotation;
                }

                // SetParent keeps the world position, so followers do not jump when attached.
                follower.SetParent(player.transform);
            }
        }
    }
}
