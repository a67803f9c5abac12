/*
 * Forwards game analytics events to the matching static EventManager methods: button clicks, level
 * start, win and lose, game over, loot gains and spending, and in-app purchase outcomes. Each
 * wrapper first checks that EventManager.Instance is not null and otherwise drops the event
 * silently, so callers can report events whether or not an EventManager instance exists yet.
 * Arguments pass through unchanged.
 */
using UnityEngine;
using AMAnalytics;

public static class SafeAnalytics
{
    public static void ButtonClick(string name)
    {
        // The instance is checked, but the call goes through the static method; with no instance
        // the event is lost rather than queued.
        if (EventManager.Instance != null)
        {
            EventManager.ButtonClick(name);
        }
    }

    /// <summary>
    /// LevelMode is forwarded as given; LevelWin, LevelLose and GameOver take the same string.
    /// </summary>
    public static void StartLevel(string name, string LevelMode)
    {
        if (EventManager.Instance != null)
        {
            EventManager.StartLevel(name, LevelMode);
        }
    }

    public static void LevelWin(string name, string LevelMode)
    {
        if (EventManager.Instance != null)
        {
            EventManager.LevelWin(name, LevelMode);
        }
    }

    public static void LevelLose(string name, string LevelMode)
    {
        if (EventManager.Instance != null)
        {
            EventManager.LevelLose(name, LevelMode);
        }
    }

    public static void GameOver(string LevelMode)
    {
        if (EventManager.Instance != null)
        {
            EventManager.GameOver(LevelMode);
        }
    }

    /// <summary>
    /// volume is not validated, so zero or negative amounts reach EventManager as given.
    /// </summary>
    public static void LootAppend(string name, int volume)
    {
        if (EventManager.Instance != null)
        {
            EventManager.LootAppend(name, volume);
        }
    }

    public static void LootConsume(string name, int volume, string target)
    {
        if (EventManager.Instance != null)
        {
            EventManager.LootConsume(name, volume, target);
        }
    }

    public static void InappShopButtonClick()
    {
        if (EventManager.Instance != null)
        {
            EventManager.InappShopButtonClick();
        }
    }

    public static void InappItemButtonClick(string name, string inappItemID)
    {
        if (EventManager.Instance != null)
        {
            EventManager.InappItemButtonClick(name, inappItemID);
        }
    }

    /// <summary>
    /// Completed, Failed, Cancelled and Refunded each take only the item ID and use the same null
    /// guard.
    /// </summary>
    public static void InappPurchaseCompleted(string inappItemID)
    {
        if (EventManager.Instance != null)
        {
            EventManager.InappPurchaseCompleted(inappItemID);
        }
    }

    public static void InappPurchaseFailed(string inappItemID)
    {
        if (EventManager.Instance != null)
        {
            EventManager.InappPurchaseFailed(inappItemID);
        }
    }

    public static void InappPurchaseCancelled(string inappItemID)
    {
        if (EventManager.Instance != null)
        {
            EventManager.InappPurchaseCancelled(inappItemID);
        }
    }

    public static void InappPurchaseRefunded(string inappItemID)
    {
        if (EventManager.Instance != null)
        {
            EventManager.InappPurchaseRefunded(inappItemID);
        }
    }

    /// <summary>
    /// Unlike the other purchase wrappers, this one reports a boolean outcome rather than an item
    /// ID.
    /// </summary>
    public static void InappPurchaseRestored(bool result)
    {
        if (EventManager.Instance != null)
        {
            EventManager.InappPurchaseRestored(result);
        }
    }
}
