using UnityEngine;

/// <summary>
/// Объект пула: активен, пока взят из пула
/// </summary>
public class PoolableMonoBehaviour : MonoBehaviour, IPoolable
{
    public virtual void OnGet()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnPut()
    {
        gameObject.SetActive(false);
    }
}
