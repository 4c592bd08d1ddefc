/*
 * Marker attribute whose constructor accepts a type and discards it.
 */
using System;
 
 
public sealed class MonoPInvokeCallbackAttribute : Attribute {     
    public MonoPInvokeCallbackAttribute(Type type) { } 
}
