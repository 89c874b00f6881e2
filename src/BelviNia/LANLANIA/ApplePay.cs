/*
 * Bridges Unity code to native purchase functions linked into the app. Pay and RestorePay store
 * the caller's callback in one shared static delegate, then pass the native code a static method
 * that forwards each result to that delegate. A second call made before the first result arrives
 * replaces the earlier callback.
 */
using System;
using System.Runtime.InteropServices;
using AOT;
using UnityEngine;

namespace BelviNia.LANLANIA
{
    public class ApplePay : MonoSingleton<ApplePay>
    {
        public delegate void PayResultDelegate(string goodID, bool flag);

        private static PayResultDelegate payResultDelegate = null;

        [DllImport("__Internal", EntryPoint = "pay")]
        private static extern void pay(string goodID, PayResultDelegate callBack);

        [DllImport("__Internal", EntryPoint = "restorePay")]
        private static extern void restorePay(PayResultDelegate callBack);

        public void Pay(string goodID, Action<string, bool> callBack)
        {
            payResultDelegate = (gID, flag) => callBack(gID, flag);
            pay(goodID, PayResultCallback);
        }

        public void RestorePay(Action<string, bool> callBack)
        {
            payResultDelegate = (restoredID, flag) => callBack(restoredID, flag);
            restorePay(PayResultCallback);
        }

        /// <summary>
        /// The attribute lets AOT builds turn this static method into a pointer that native code
        /// can call.
        /// </summary>
        [MonoPInvokeCallback(typeof(PayResultDelegate))]
        private static void PayResultCallback(string goodID, bool flag)
        {
            // Guards against a native result that arrives before either Pay or RestorePay has set
            // the delegate.
            if (payResultDelegate != null)
            {
                payResultDelegate(goodID, flag);
            }
        }
    }
}
