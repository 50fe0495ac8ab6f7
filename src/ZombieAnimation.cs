/*
 * Writes zombie state to Animator parameters: two bools for walking and running, and an integer
 * attack flag that callers set to 1 during a strike and to 0 after it.
 */
using UnityEngine;

public class ZombieAnimation : MonoBehaviour
{
    private const string WALK = "isWalking";
    private const string RUN = "isRunning";
    private const string ATTACK = "attack";

    private Animator _animator;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void IsRunning(bool isRunning)
    {
        _animator.SetBool(RUN, isRunning);
    }
    public void IsWalking(bool isWalking)
    {
        _animator.SetBool(WALK, isWalking);
    }

    public void Attack(int attack)
    {
        _animator.SetInteger(ATTACK, attack);
    }
}
