/*
 * Routes named operations from a static facade to handlers registered on InnerOperationManager.
 * Calls made before Initialize sets InnerOperationManager are ignored, with no error.
 */
using System;
using Aitex.Core.Util;
using System.Collections.Concurrent;

namespace SecsGem.Core.Operation
{
    public class InnerOperation
    {
        /// <summary>
        /// Only the setter is public, so outside code can replace the target but not read it.
        /// </summary>
        public static IOperation InnerOperationManager { private get; set; }
        public static void Subscribe(string key, Func<string, object[], bool> op)
        {
            if (InnerOperationManager != null)
                InnerOperationManager.Subscribe(key, op);
        }
        public static void DoOperation(string operationName, params object[] args)
        {
            if (InnerOperationManager != null)
                InnerOperationManager.DoOperation(operationName, args);
        }
    }

    public class InnerOperationManager: Singleton<InnerOperationManager>, IOperation
    {
        private ConcurrentDictionary<string, Func<string, object[], bool>> operations = new ConcurrentDictionary<string, Func<string, object[], bool>>();
        public void Initialize()
        {
            InnerOperation.InnerOperationManager = this;
        }
        public void Subscribe(string key, Func<string, object[], bool> op)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentNullException("a string key.");

            if (op == null)
                throw new ArgumentNullException("An Func<string, object[], bool> op.");

            // Subscribing again with the same key replaces the earlier handler.
            operations[key] = op;
        }

        public bool DoOperation(string operation, params object[] args)
        {
            // An unknown name is ignored, and the handler's bool result is discarded; the method
            // returns true in every case.
            if (operations.ContainsKey(operation))
            {
                operations[operation].Invoke(operation, args);
            }

            return true;
        }

    }
}
