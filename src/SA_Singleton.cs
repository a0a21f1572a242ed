/*
 * Lazy singleton base for MonoBehaviours: Instance returns the cached T, else the first T found in
 * the scene, else a new GameObject named after the type that carries a fresh T.
 */
using UnityEngine;
 
 public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
     private static T _instance;
     private static bool applicationIsQuitting = false;

	protected SA_Singleton() {}

     public static T Instance{
         get{
             if (applicationIsQuitting){
                 return null;
             }		
             if(_instance == null) {
                 _instance = FindObjectOfType(typeof(T)) as T;				

                 if (_instance == null) {	
                     _instance = new GameObject().AddComponent<T>();
                     _instance.gameObject.name = _instance.GetType().Name;
                 }
             }
             return _instance;
         }
         set {
             _instance = value;
         }
     }

     /// <summary>
     /// Reads only the cached field, so it is false before the first Instance access even if a T
     /// exists.
     /// </summary>
     public static bool HasInstance{
         get{
             return !IsDestroyed;
         }
     }

     public static bool IsDestroyed{
         get{				
             if(_instance == null){
                 return true; 
             }
             return false;
         }
     }
		
     /// <summary>
     /// Destroying any instance sets the quitting flag, so afterwards Instance returns null for
     /// this T; the static fields are separate for each T.
     /// </summary>
     protected virtual void OnDestroy(){
         _instance = null;
         applicationIsQuitting = true;
     }

     protected virtual void OnApplicationQuit(){
         _instance = null;
         applicationIsQuitting = true;
     }
 }
