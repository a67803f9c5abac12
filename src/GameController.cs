/*
 * Provides a lazily found or created scene singleton that, at Start, collects every
 * TrainPassangersHolder present in the scene.
 */
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using System.Collections.Generic;

/// <summary>
/// Game controller.
/// </summary>
public class GameController : MonoBehaviour
{
    private static GameController _instance;
    /// <summary>
    /// Returns the cached instance, else one found in the scene, else a new one on an empty object
    /// named _GameController. Later calls reuse the cached one.
    /// </summary>
    public static GameController Instance
    {
	    get
	    {
		    if ( _instance )
		    {
			    return _instance;
		    }

		    var instance = FindObjectOfType<GameController>();
		    if ( instance )
		    {
			    _instance = instance;
		    }
		    else
		    {
                _instance = Utils.CreateEmpty(null).gameObject.AddComponent<GameController>();
			    _instance.name = "_GameController";
		    }
		    return _instance;
	    }
    }

    public bool IsTrainStopped
    {
        get { return false; }
    }

    public int passangersCountTotal;

    private List<TrainPassangersHolder> holders;

    #region MonoBehaviour Functions

    void Awake()
    {
    }

    void Start()
    {
        holders = new List<TrainPassangersHolder>();
        holders.AddRange(FindObjectsOfType<TrainPassangersHolder>());
    }

    void Update()
    {
    }

    #endregion
    
}
