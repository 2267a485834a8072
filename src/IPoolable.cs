/*
 * Hooks an object receives when it is taken from, and put back into, a pool.
 */
using UnityEngine;

public interface IPoolable
{
    void OnGet();
    void OnPut();
}
