/*
 * Writes the player's running, walk and attack values into the Animator parameters named by the
 * constants; the Animator must be on the same GameObject.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    private const string RUN = "isRunning";
    private const string WALK = "walk";
    private const string ATTACK = "attack";

    Animator _animator;
    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void IsRunning(bool isRunning)
    {
        _animator.SetBool(RUN, isRunning);
    }

    public void SetWalk(int walk)
    {
        _animator.SetInteger(WALK, walk);
    }

    public void Attack(int attack)
    {
        _animator.SetInteger(ATTACK, attack);
    }
}
