/*
 * Declares a parameterless, void-returning delegate type for argument-free callbacks.
 */
using UnityEngine;

namespace AMAnalytics
{
    public delegate void EmptyEventHandler();
}
