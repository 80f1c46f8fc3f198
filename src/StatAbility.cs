/*
 * Numeric stat clamped between 0 and maxValue, with low-value hooks and a UI bar for the player.
 * Every write goes through the Value setter. It ignores writes in the menu, fires OnLowValue or
 * OnNormalValue when crossing lowValue, clamps, and refreshes the player's bar.
 */
using UnityEngine;

public class StatAbility : PassiveAbility
{
    public StatBar statBar;
    public int[] perLevelStats;

    [SerializeField]
    private float value;

    public float lowValue = 0.25f;
    public float maxValue = 100;

    public float Value
    {
        get
        {
            return value;
        }
        set
        {
            if (!inMenu)
            {
                // Crossings compare the requested value before clamping. Example with lowValue
                // 0.25: dropping from 10 to 0.1 fires OnLowValue, and a later rise above 0.25
                // fires OnNormalValue.
                if (value < lowValue && this.value >= lowValue)
                {
                    OnLowValue();
                }
                else if (value > lowValue && this.value <= lowValue)
                {
                    OnNormalValue();
                }
                if (value <= maxValue)
                {
                    if (value > 0)
                    {
                        this.value = value;
                    }
                    else
                    {
                        this.value = 0;
                    }
                }
                else
                {
                    this.value = maxValue;
                }
                if (playerAbility)
                {
                    statBar.FillAmount = this.value / maxValue;
                }
            }
        }
    }

    protected override void Awake()
    {
        value = maxValue;
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        Value = maxValue;
    }

    protected virtual void OnNormalValue()
    {

    }

    protected virtual void OnLowValue()
    {

    }

    public override void UpdateLevel()
    {
        base.UpdateLevel();
        // The current value is not re-clamped to the new maximum until its next write.
        maxValue = perLevelStats[level];
    }

    public void UpdateToMaxValue()
    {
        Value = maxValue;
    }
}
