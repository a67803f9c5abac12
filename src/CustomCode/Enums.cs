/*
 * Declares a parameterless, void-returning delegate type for argument-free callbacks.
 */
using UnityEngine;

namespace CustomCode
{
    public delegate void EmptyEventHandler();
}
