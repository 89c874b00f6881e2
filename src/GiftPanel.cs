/*
 * Exchanges redemption codes for gold. A code must be exactly 10 characters long; one of three
 * five-letter prefixes picks a reward of 50, 40 or 20 gold, and the rest must parse to a number
 * from 1 to 99999. Each reward can be claimed once, tracked by a bool stored in PlayerPrefs, so a
 * valid code whose prefix was already used is refused. Every result goes both to the tip text and
 * to a toast.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[Serializable]
public class GiftPanel : SceneCtrl
{
    private Button GiftPanelBackBtn;
    private Button ConfirmBtn;
    private InputField Input;
    private Text TipText;

    void Start()
    {
        GiftPanelBackBtn = transform.gameObject.FindChild<Button>("GiftPanelBackBtn");
        ConfirmBtn = transform.gameObject.FindChild<Button>("GiftPanelConfirmBtn");
        TipText = transform.gameObject.FindChild<Text>("GiftPanelResultTipText");
        Input = transform.gameObject.FindChild<InputField>("GiftPanelInputField");
        // The buttons are bound in Start after the lookups, so the fields are set before any click
        // can reach ExchangeGift.
        BindButton(ConfirmBtn, () => { ExchangeGift(); }, ButtonAniType.shake);
        BindButton(GiftPanelBackBtn, () => { MonoSingleMode<SceneManager>.mInstance.Hide(); }, ButtonAniType.shake);
    }


    void Update()
    {

    }

    /// <summary>
    /// Returns defaultValue for null, empty or non-numeric text and for values outside int range;
    /// surrounding spaces are trimmed first, so " 42 " gives 42 and "4a2" gives 0.
    /// </summary>
    public static int IntParse(String value, int defaultValue = 0)
    {
        if (string.IsNullOrEmpty(value))
        {
            return defaultValue;
        }
        value = value.Trim();
        int result;
        if (int.TryParse(value, out result))
        {
            return result;
        }
        return defaultValue;
    }


    public void ExchangeGift()
    {
        Debug.Log("输入的值是：" + Input.text);
        string TextValue;
        int TextIntValue = 0;
        string InputText = Input.text;
        // Length is checked before anything else, so a 9- or 11-character entry fails here and
        // returns with the error tip.
        if (InputText.Length == 10)
        {

        }
        else
        {
            TipText.text = "输入兑换码错误";
            MonoSingleMode<MessageTip>.mInstance.ToastText("输入兑换码错误");
            return;
        }
        if (InputText.StartsWith("AXTFY"))
        {
            // Replace strips every occurrence of the prefix, not only the leading one;
            // "AXTFY00042" leaves "00042", which parses to 42.
            TextValue = InputText.Replace("AXTFY", string.Empty);
            TextIntValue = IntParse(TextValue);
            Debug.Log("AXTFY" + TextIntValue);
        }
        if (InputText.StartsWith("BXTFY"))
        {
            TextValue = InputText.Replace("BXTFY", string.Empty);
            TextIntValue = IntParse(TextValue);
            Debug.Log("BXTFY" + TextIntValue);
        }
        if (InputText.StartsWith("CXTFY"))
        {
            TextValue = InputText.Replace("CXTFY", string.Empty);
            TextIntValue = IntParse(TextValue);
            Debug.Log("CXTFY" + TextIntValue);
        }

        if (string.IsNullOrEmpty(Input.text))
        {
            TipText.text = "请输入兑换码";
            MonoSingleMode<MessageTip>.mInstance.ToastText("请输入兑换码");
        }
        else if (InputText.StartsWith("AXTFY") && TextIntValue >= 1 && TextIntValue <= 99999)
        {
            Debug.Log("---" + HasGive_50_CoinGift);
            // Once the flag is set, the gold is not granted again, whatever the numeric tail is.
            if (HasGive_50_CoinGift)
            {
                TipText.text = "此兑换码已经解锁过";
                MonoSingleMode<MessageTip>.mInstance.ToastText("此兑换码已经解锁过");
            }
            else
            {
                TipText.text = "50金币解锁成功";
                MonoSingleMode<MessageTip>.mInstance.ToastText("50金币解锁成功");
                GameDate.GoldCoin += 50;
                HasGive_50_CoinGift = true;
            }
        }
        else if (InputText.StartsWith("BXTFY") && TextIntValue >= 1 && TextIntValue <= 99999)
        {
            Debug.Log("---" + HasGive_40_CoinGift);
            if (HasGive_40_CoinGift)
            {
                TipText.text = "此兑换码已经解锁过";
                MonoSingleMode<MessageTip>.mInstance.ToastText("此兑换码已经解锁过");
            }
            else
            {
                TipText.text = "40金币解锁成功";
                MonoSingleMode<MessageTip>.mInstance.ToastText("40金币解锁成功");
                GameDate.GoldCoin += 40;
                HasGive_40_CoinGift = true;
            }
        }
        else if (InputText.StartsWith("CXTFY") && TextIntValue >= 1 && TextIntValue <= 99999)
        {
            Debug.Log("---" + HasGive_20_CoinGift);
            if (HasGive_20_CoinGift)
            {
                TipText.text = "此兑换码已经解锁过";
                MonoSingleMode<MessageTip>.mInstance.ToastText("此兑换码已经解锁过");
            }
            else
            {
                TipText.text = "20金币解锁成功";
                MonoSingleMode<MessageTip>.mInstance.ToastText("20金币解锁成功");
                GameDate.GoldCoin += 20;
                HasGive_20_CoinGift = true;
            }
        }
        else
        {
            TipText.text = "输入兑换码错误";
            MonoSingleMode<MessageTip>.mInstance.ToastText("输入兑换码错误");
        }

    }

    //保存是否给予了50金币兑换
    public static bool HasGive_50_CoinGift
    {
        get
        {
            // Stored as the text of a bool and read back with bool.Parse; an unset key falls back
            // to FalseString, so a fresh install reads false.
            return bool.Parse(PlayerPrefs.GetString("RedBodyGift", bool.FalseString));
        }

        set
        {
            PlayerPrefs.SetString("RedBodyGift", value.ToString());
            Debug.Log(value.ToString() + "-------");
        }
    }

    //保存是否给予了20金币兑换
    public static bool HasGive_20_CoinGift
    {
        get
        {
            return bool.Parse(PlayerPrefs.GetString("HasGive_20_CoinGift", bool.FalseString));
        }

        set
        {
            PlayerPrefs.SetString("HasGive_20_CoinGift", value.ToString());
            Debug.Log(value.ToString() + "-------");
        }
    }

    //保存是否给予了40金币兑换
    public static bool HasGive_40_CoinGift
    {
        get
        {
            // The key string differs from the property name; changing it would make earlier claims
            // of this reward read as unclaimed.
            return bool.Parse(PlayerPrefs.GetString("HasGive_10_CoinGift", bool.FalseString));
        }

        set
        {
            PlayerPrefs.SetString("HasGive_10_CoinGift", value.ToString());
            Debug.Log(value.ToString() + "-------");
        }
    }


}
