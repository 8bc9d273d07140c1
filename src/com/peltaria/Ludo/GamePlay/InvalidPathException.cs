/*
 * Holds two exceptions that keep the message in their own field and return it by overriding
 * Message, because the text is never passed to the base Exception constructor.
 */
using System;
using UnityEngine;

namespace Com.Peltaria.Ludo.GamePlay
{
    public class InvalidPathException : Exception
    {
        private string message;
        public InvalidPathException(string message)
        {
            this.message = message;
        }

        public override string Message => message;
    }

    public class InvalidTokens : Exception
    {
        public InvalidTokens(string message) 
        {
            this.message = message;
        }

        private string message;
        public override string Message => message;

    }
}
