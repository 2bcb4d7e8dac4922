// Stand-in for the pay SDK plug-in (cn.paysdk.unity, WeChat pay): billing with no WeChat behind it. A payment
// tells the handler onWillPay at once, then onPayEnd on the next frame, as the app's return from WeChat
// would, with PaySDK.Answer: Status_Cancel, unless a test has set another answer.
using System.Collections;
using UnityEngine;

namespace cn.paysdk.unity
{
    public enum PaySDKChannel { Channel_WXPAY }
    public enum PaySDKStatus { Status_Success, Status_Cancel, Status_FailWithError }

    public interface PaySDKHandler
    {
        bool onWillPay(string ticketId);
        void onPayEnd(PaySDKStatus status, string ticketId, long errorCode, string errorDes);
    }

    public class PaySDKOrder
    {
        public string orderId;
        public int amount;
        public string subject;
        public string userId;
        public string nickName;
    }

    public class PaySDK : MonoBehaviour
    {
        /// <summary>How every payment ends. Only tests set it.</summary>
        public static PaySDKStatus Answer = PaySDKStatus.Status_Cancel;

        static PaySDK instance;

        void Awake() => instance = this;

        public static void payWithOrder(PaySDKOrder order, PaySDKChannel channel, PaySDKHandler handler) => payWithTicketId(order.orderId, channel, handler);

        public static void payWithTicketId(string ticketId, PaySDKChannel channel, PaySDKHandler handler)
        {
            handler.onWillPay(ticketId);
            var status = Answer;
            IEnumerator Later()
            {
                yield return null;
                if (status == PaySDKStatus.Status_FailWithError) handler.onPayEnd(status, ticketId, -1, "stand-in: no WeChat pay here");
                else handler.onPayEnd(status, ticketId, 0, null);
            }
            if (instance == null || !instance.isActiveAndEnabled)
            {
                var go = new GameObject("[PaySDK]") { hideFlags = HideFlags.HideAndDontSave };
                DontDestroyOnLoad(go);
                go.AddComponent<PaySDK>();
            }
            instance.StartCoroutine(Later());
        }
    }
}
