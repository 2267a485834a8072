/*
 * A reward that raises EventOnOpened as soon as OnOpen is called and plays particles when shot;
 * Pool detaches it and hands it back to RewardManager.
 */
using System;
using UnityEngine;

/// <summary>
/// Рубин: открывается сразу, без анимации
/// </summary>
public class Ruby : GameReward.Reward
{
    [Header("References")]
    [SerializeField] private ParticleSystem shotParticles;

    public override event Action EventOnOpened;

    protected override void OnShot()
    {
        shotParticles.Play();
    }

    protected override void OnOpen()
    {
        EventOnOpened?.Invoke();
    }

    public override void Pool()
    {
        transform.SetParent(null);
        RewardManager.Instance.PutRuby(this);
    }
}
