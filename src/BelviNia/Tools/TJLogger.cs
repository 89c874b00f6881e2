/*
 * Log helpers for subclasses that prefix each message with the runtime class name in brackets: a
 * subclass named Shop logs "[Shop] text".
 */
using UnityEngine;

namespace BelviNia.Tools
{
    /// <summary>
    /// 日志
    /// </summary>
    public class TJLogger
    {
        protected void TJLog(string message)
        {
            Debug.Log("[" + GetType().Name + "] " + message);
        }

        protected void TJLogError(string message)
        {
            Debug.LogError("[" + GetType().Name + "] " + message);
        }
    }
}
