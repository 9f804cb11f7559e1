/*
 * Abstract base whose only member is a public UnityEngine.Object field, param.
 */
using UnityEngine;

public abstract class DelegateParameters {

    public Object param;
}
