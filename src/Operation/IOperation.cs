/*
 * Contract for subscribing named callbacks by key and invoking an operation by name with
 * arguments.
 */
using System;

namespace SecsGem.Core.Operation
{
    public interface IOperation
    {
        void Subscribe(string key, Func<string, object[], bool> op);

        bool DoOperation(string operationName, params object[] args);
    }
}
