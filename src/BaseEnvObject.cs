/*
 * Shows one environment decor sprite chosen by its EnvironmentType. The sprite name in
 * objectsEnvAtlas is the enum name with Env_ removed.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class BaseEnvObject : MonoBehaviour
    {
        public tk2dSpriteCollectionData objectsEnvAtlas;
        public tk2dBaseSprite spriteEnvObject;

        int objectID;
        public int ObjectID
        {
            get
            {
                return objectID;
            }
            set
            {
                objectID = value;
            }
        }

        EnvironmentType objectType;
        public EnvironmentType ObjectType
        {
            get
            {
                return objectType;
            }
            set
            {
                objectType = value;
            }
        }

        public void Init(EnvironmentType objType)
        {
            objectType = objType;
            // Env_None hides the renderer and sets no sprite, so any earlier sprite stays behind
            // the hidden renderer.
            if (objType == EnvironmentType.Env_None)
				{
				GetComponent<Renderer>().enabled = false;
				return;
				}
            spriteEnvObject.SetSprite(objectsEnvAtlas, GetSpriteName(objType));
            GetComponent<Renderer>().enabled = true;
        }

        /// <summary>
        /// Example: Env_X gives X. Replace removes every Env_ in the name, not only the prefix.
        /// </summary>
        public string GetSpriteName(EnvironmentType objType)
        {
            return objType.ToString().Replace("Env_", "");
        }
    }
}
