/*
 * Attribute taking a Type; the constructor does not keep it.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute {

    public MonoPInvokeCallbackAttribute(Type type) {
    }
}
