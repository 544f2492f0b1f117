/*
 * Marks static methods passed to native code as callbacks; the type argument is accepted but not
 * stored.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
