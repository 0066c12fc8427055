/*
 * Sends every log call through one Logger named SecsGem, created on the first call from any
 * method, and adds hex dumps of sent and received byte buffers.
 */
using System;
using SecsGem.Core.Log;
using SecsGem.Core.Variables;

namespace SecsGem.Core.Utility
{
    public class LogUtil
    {
        private static SecsGem.Core.Log.Logger logger;

        /// <summary>
        /// Each public method calls this first, so no separate setup call is needed before logging.
        /// </summary>
        private static void Init()
        {
            if (logger == null)
            {
                logger = new SecsGem.Core.Log.Logger("SecsGem");
            }
        }

        public static void Info(string msg)
        {
            Init();
            logger.Info(msg);
        }

        public static void Warn(string msg)
        {
            Init();
            logger.Warn(msg);
        }

        public static void Error(string msg)
        {
            Init();
            logger.Error(msg, null);
        }

        public static void Error(string msg, Exception ex)
        {
            Init();
            logger.Error(msg, ex);
        }

        public static void Debug(string msg)
        {
            Init();
            logger.Debug(msg);
        }

        /// <summary>
        /// 写发送的byte数据
        /// </summary>
        /// <param name="buffer"></param>
        public static void WriteSendBuffer( byte[] buffer)
        {
            Init();
            // Each byte becomes two uppercase hex digits, joined by spaces inside brackets after a
            // tab; bytes 0x00 and 0x0A give a tab followed by Send:[00 0A].
            logger.WriteBuffer(string.Format("{0}Send:[","	") + string.Join(" ", Array.ConvertAll<byte, string>(buffer, delegate (byte b) { return b.ToString("X2"); })) + "]" );
        }
      

        /// <summary>
        /// 写接收到的byte数据
        /// </summary>
        /// <param name="msgHeader"></param>
        /// <param name="buffer"></param>
        public static void WriteReceivedBuffer( string msgHeader, byte[] buffer)
        {
            // Same hex layout as WriteSendBuffer, with the given header text in front and
            // ReceiveBufferMsg as the label.
            Init();
            logger.WriteBuffer( msgHeader + string.Format("{0}ReceiveBufferMsg:[", "	") + string.Join(" ", Array.ConvertAll<byte, string>(buffer, delegate (byte b) { return b.ToString("X2"); })) + "]");
        }

        /// <summary>
        /// 写接收到的byte数据
        /// </summary>
        /// <param name="buffer"></param>
        public static void WriteReceivedBuffer( byte[] buffer)
        {
            Init();
            logger.WriteBuffer(string.Format("{0}Receive:[", "	") + string.Join(" ", Array.ConvertAll<byte, string>(buffer, delegate (byte b) { return b.ToString("X2"); })) + "]");
        }

        /// <summary>
        /// SML text of messages the equipment sends goes to the equipment log, while host messages
        /// go through WriteHostInfo.
        /// </summary>
        public static void WriteEquipmentLog(string msg)
        {
            Init();
            logger.WriteEquipmentInfo(msg);
        }

        public static void WriteHostInfo(string msg)
        {
            Init();
            logger.WritHostInfo(msg);
        }
    }
}
