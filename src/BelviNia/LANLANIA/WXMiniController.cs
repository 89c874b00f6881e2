namespace BelviNia.LANLANIA
{
    /// <summary>
    /// 微信小程序互推
    /// </summary>
    public class WXMiniController : MonoSingleton<WXMiniController>
    {
        /// <summary>
        /// The promotion config last received, kept for reading.
        /// </summary>
        public string PromoConfig { get; private set; }

        public void InitPromo(string config)
        {
            PromoConfig = config;
        }
    }
}
