// Stand-in for the phone's Java side behind AndroidJavaObject: the game's activity with its
// billing SDK, toasts, network check and exit. Answers go to the callback object by
// SendMessage(method, arg) on the next frame, as the phone's UnitySendMessage does. Pay always
// answers payFailed (unpaid).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        string callbackObject;

        /// <summary>Ends the player: set by the program that runs the game.</summary>
        public static Action Exit;

        public void Call(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "setCallbackClass": callbackObject = (string)args[0]; break;
                case "onHideSplash": break;
                case "CheckNetWorkConnnect":
                    Answer("checkNetWork", string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SERVER_URL")) ? "0" : "1");
                    break;
                case "Pay":
                    Console.WriteLine("pay: " + string.Join(" ", args));
                    Answer("payFailed", args[0].ToString());
                    break;
                case "TipPay": Console.WriteLine("toast: " + args[0]); break;
                case "exit":
                    Console.WriteLine("exit");
                    if (Exit != null) Exit();
                    break;
                default: Console.WriteLine("android: " + methodName + " " + string.Join(" ", args)); break;
            }
        }

        void Answer(string method, string arg)
        {
            EngineLoop.NextFrame(() =>
            {
                GameObject target = GameObject.Find(callbackObject);
                if (target != null) target.SendMessage(method, arg);
            });
        }
    }

    public class AndroidJavaClass
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject();
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) { return (T)(object)activity; }
    }
}
