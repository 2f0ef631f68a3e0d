/*
 * A weapon component that, on Start, adds a score and coin bonus to PlayerDataManager and makes
 * itself the player's current weapon through PlayerController. It then picks an ability from
 * WeaponeType, and only Fire gets one here. UseWeapon fires that ability through WeaponEmitter
 * when its cooldown allows, and Update ticks the cooldown every frame.
 */
using UnityEngine;

public class BaseWeapon : SelfTransformMonoBehaviour
{
    public Emitter WeaponEmitter;
    public AttackDamageType WeaponeType;
    private IAbility _ability;

    /// <summary>
    /// Both bonuses default to 0.1 and are passed unchanged to AddWeaponAddition each time
    /// UpgradeWeapon runs.
    /// </summary>
    private float _scoreMultiplier = 0.1f;   // 分數加成
    private float _coinMultiplier = 0.1f;    // 金錢加成

    void Start()
    {
        base.Start();

        InitWeapon();
    }

    void InitWeapon()
    {
        UpgradeWeapon();
        MonoBehaviourSingleton<PlayerController>.Instance.ChangeWeapon(this);

        // Only the Fire case assigns an ability. Every other type leaves _ability null, so
        // UseWeapon and Update do nothing for them.
        switch (WeaponeType)
        {
            case AttackDamageType.Physical:
                break;
            case AttackDamageType.Fire:
                _ability = new FireAbility(3, AbilityLevel.Level2);
                break;
            case AttackDamageType.Ice:
                break;
            case AttackDamageType.GoldenTouch:
                break;
            case AttackDamageType.Lightning:
                break;
        }
    }

    public virtual void UpgradeWeapon()
    {
        SingletonObject<PlayerDataManager>.Instance.AddWeaponAddition(_scoreMultiplier, _coinMultiplier);
    }

    public void SetEmitter(Emitter emitter)
    {
        WeaponEmitter = emitter;
    }

    public virtual void UseWeapon()
    {
        // Without an ability nothing is emitted. With one, UseAbility gets this weapon's emitter,
        // which SetEmitter can replace at any time.
        if (_ability != null)
        {
            if (_ability.CanUseAbility())
                _ability.UseAbility(WeaponEmitter);
        }
    }

    void Update()
    {
        if (_ability != null)
            _ability.UpdateCoolDown();
    }
}
