/*
 * An empty singleton with no behaviour beyond its Singleton base.
 */
using UnityEngine;
 
public class Analytics : Singleton<Analytics> {
    protected Analytics () {}
}
