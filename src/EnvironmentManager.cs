/*
 * Builds and clears the level's decor objects. LoadData spawns one prefab per record as a child of
 * this object, sets its id and type, and keeps it in objectsList so ClearAll can destroy it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class EnvironmentManager : wqLocalSingletonBehaviour<EnvironmentManager>
    {
        public GameObject baseEnvObjectPrefab;
        List<BaseEnvObject> objectsList = new List<BaseEnvObject>();
        Vector3 tempPos = Vector3.zero;
        GameObject tempGameObj;
        AnimatedEnvObject tempEnvObj;

        public List<GameObject> AnimatedEnvironmentObjects;

        public void ClearAll()
        {
            foreach (BaseEnvObject obj in objectsList)
            {
                // DestroyImmediate removes the objects at once rather than at the end of the
                // frame.
                DestroyImmediate(obj.gameObject);
            }
            objectsList.Clear();
        }

        public void LoadData(List<LDEnvObject> env_objects)
        {
            foreach (LDEnvObject obj in env_objects)
            {
                tempPos.x = obj.pos_x;
                tempPos.y = obj.pos_y;
                // Objects with larger y get a larger z: y of 1000 adds 0.1 to the manager's z.
                tempPos.z = transform.position.z + tempPos.y * 0.0001f;
                tempGameObj = Instantiate(baseEnvObjectPrefab, tempPos, Quaternion.identity);
                tempGameObj.transform.parent = transform;
                // The prefab must carry AnimatedEnvObject, and calling Init through that type runs
                // its own version rather than the base one.
                tempEnvObj = tempGameObj.GetComponent<AnimatedEnvObject>();
                tempEnvObj.ObjectID = obj.id;
                tempEnvObj.Init( (EnvironmentType)obj.type);
                objectsList.Add(tempEnvObj);
            }
        }
    }
}
