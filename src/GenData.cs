/*
 * Calls LocalDataReader.InitialDatas(true, false) once, when this component starts.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class GenData :MonoBehaviour
{

	void Start() {
        PriroNex.Common.LocalDataReader.InitialDatas(true, false);
	}
}
