/*
 * Creates pets and ticks them. CreateNewPet builds a Pet, whose constructor calls LoadPet to
 * instantiate the model from Resources under UnityGameEntry's PetsRoot, then stores the pet by id.
 * Update copies the dictionary into a list only after a change and calls Update on every pet in
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Game;
using Utility.Export;
using Client.Data;
using Client.GameMain;
using System.Linq;

namespace Client.Pet
{
    class PetManager : Singleton<PetManager>
    {
        bool petListNeedUpdate = true;
        List<Pet> listAllPet = new List<Pet>();
        Dictionary<uint, Pet> dicAllPet = new Dictionary<uint, Pet>();
        string strPetModelPath = "Model/Pet/{0}";
        uint allocPetId = 1;

        IXLog m_log = XLog.GetLog<PetManager>();

        public Pet CreateNewPet(uint id, int typeID)
        {
            Pet pet = new Pet(id, typeID);
            // Dictionary.Add throws on a repeated id, and by then the pet's model has already been
            // instantiated.
            dicAllPet.Add(id, pet);
            petListNeedUpdate = true;
            return pet;
        }

        public PetBehaviour LoadPet(int typeID)
        {
            DataPet dataPet = DataPetManager.Instance.GetDataById(typeID);

            if (dataPet == null)
            {
                // Null is also returned below when no prefab exists at the formatted path.
                return null;
            }

            // For example, a ModelFile of "Cat" loads "Model/Pet/Cat".
            string petModelStr = string.Format(strPetModelPath, dataPet.ModelFile);

            GameObject tempObj = Resources.Load(petModelStr) as GameObject;
            if (null == tempObj)
            {
                m_log.Error(string.Format("null == itemPrefab:{0}", petModelStr));
                return null;
            }
            GameObject itemObj = Object.Instantiate(tempObj, Vector3.zero, Quaternion.identity) as GameObject;

            Transform trans = itemObj.transform;

            // The parent is set first, so the local position, scale and rotation below are reset
            // relative to PetsRoot.
            trans.parent = UnityGameEntry.Instance.PetsRoot;
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
            trans.localEulerAngles = Vector3.zero;

            return itemObj.AddComponent<PetBehaviour>();
        }

        public void Update()
        {
            if (petListNeedUpdate)
            {
                petListNeedUpdate = false;
                // Rebuilt only when the flag is set, so frames without new pets reuse the same
                // list.
                listAllPet = dicAllPet.Values.ToList<Pet>();
            }
            for (int i = 0; i < listAllPet.Count; i++)
            {
                listAllPet[i].Update();
            }
        }
    }

}
