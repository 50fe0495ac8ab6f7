/*
 * Switches the player between outfits: each Visuals asset is paired by index with a scene object,
 * and only the current one is kept active. SetVisual tears down the old object, activates the new
 * one, then raises the static OnResetVisual event. Here that event refreshes the exposed Gun and
 * PlayerAnimation, and other listeners fetch them again after the frame ends. The first instance
 * becomes the shared Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VisualHandler : MonoBehaviour
{
    public static Action OnResetVisual;

    private static VisualHandler instance;
    /// <summary>
    /// Keyed by each asset's object name; when names repeat, the first scene object is kept.
    /// </summary>
    private Dictionary<string, GameObject> _register = new Dictionary<string, GameObject>();

    [SerializeField] private Visuals _currentVisual;
    [SerializeField] private Visuals[] _visuals;
    [SerializeField] private GameObject[] _visualsOjects;
    private Gun _gun;
    private PlayerAnimation _playerAnimation;

    public Visuals[] Visuals { get => _visuals; }
    public Visuals CurrentVisual { get => _currentVisual; }
    public Gun Gun { get => _gun; }
    public PlayerAnimation PlayerAnimation { get => _playerAnimation; }

    public static VisualHandler Instance { get => instance; }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        // Must run first, since ResetGun and ResetAnimation look up objects in the register.
        Insert();
        ResetGun();
        ResetAnimation();
    }

    private void OnEnable()
    {
        OnResetVisual += ResetGun;
        OnResetVisual += ResetAnimation;
    }

    private void OnDisable()
    {
        OnResetVisual -= ResetGun;
        OnResetVisual -= ResetAnimation;
    }

    public void ChangeFromInventory(int number)
    {
        // An out-of-range index passes null, which matches no visual, so the outfit stays.
        SetVisual(number >= 0 && number < _visuals.Length ? _visuals[number].name : null);
    }

    public void SetVisual(string name)
    {
        Visuals visual = GetVisualsFromName(name);
        // Selecting the visual that is already current, or a name not in the list, does nothing,
        // so no reset event is fired.
        if (_currentVisual.name == name || visual == null)
        {
            return;
        }

        GameObject currentSceneObject = GetSceneObject(_currentVisual.name);

        // Rebuilds the leaving object's children from its prefab before it is hidden.
        currentSceneObject.GetComponent<IVisual>()
            .ResetChildren(GetVisualsFromName(_currentVisual.name).GetPrefab());

        // Deactivating the object stops its coroutines, so the attack lock is cleared now;
        // otherwise it would stay set when this outfit returns.
        currentSceneObject.GetComponent<PlayerAttack>().ResetAttackCoroutine();

        currentSceneObject.SetActive(false);

        _currentVisual = visual;

        GetSceneObject(_currentVisual.name).SetActive(true);

        // Listeners include this class's own ResetGun and ResetAnimation, which must see the new
        // _currentVisual.
        OnResetVisual?.Invoke();
    }

    public Visuals GetVisualsFromName(string name)
    {
        foreach (var visual in _visuals)
        {
            if (visual.name == name)
            {
                return visual;
            }
        }

        return null;
    }

    private void Insert()
    {
        // Assumes the object array is at least as long as the visuals array.
        for (int i = 0; i < _visuals.Length; i++)
        {
            Register(_visuals[i].name, _visualsOjects[i]);
        }
    }

    private void Register(string name, GameObject sceneObject)
    {
        if (!_register.ContainsKey(name))
        {
            _register.Add(name, sceneObject);
        }
    }

    private GameObject GetSceneObject(string name)
    {
        _register.TryGetValue(name, out GameObject result);
        return result;
    }

    private void ResetGun()
    {
        _gun = GetSceneObject(_currentVisual.name).GetComponentInChildren<Gun>();
        // Moves the player's center marker onto the current gun.
        PlayerController.Instance.PlayerCenterTransform.position = _gun.transform.position;
    }

    private void ResetAnimation()
    {
        _playerAnimation = GetSceneObject(_currentVisual.name).GetComponent<PlayerAnimation>();
    }
}
