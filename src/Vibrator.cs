/*
 * A lazily created single Vibrator holds an on/off flag that starts off; setVibrator vibrates the
 * device through Handheld.Vibrate only while the last SetVibratorEnabled call passed true.
 */
using UnityEngine;

namespace Utils
{
    // 震动：只在开启时震动设备
    public class Vibrator
    {
        private static Vibrator m_Singleton;
        private bool isEnabled;

        public static Vibrator Singleton
        {
            get
            {
                if (m_Singleton == null)
                {
                    m_Singleton = new Vibrator();
                }
                return m_Singleton;
            }
        }

        public void SetVibratorEnabled(bool flag)
        {
            isEnabled = flag;
        }

        public void setVibrator()
        {
            if (isEnabled)
            {
                Handheld.Vibrate();
            }
        }
    }
}
