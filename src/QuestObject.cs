/*
 * Drives a multi-stage quest prop on the map. Each stage swaps the sprite to a per-type stage
 * frame, plays any stage sound, and toggles child objects, animators and renderers through
 * QuestSpecialOperation. Init fills the sprite-prefix table first, then shows stage1, then
 * collects the component children; SetState and SetNextState move between stages. The state field,
 * the type-keyed prefix table and the inspector-assigned objectList and Components are shared by
 * every step. Many branches index objectList directly, so each prefab must supply enough entries
 * for its type. IsCompleted reports a type's final stage, and AddComponent credits resources to
 * the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.UI;
using DG.Tweening;

namespace TimeManagerEngine
{
    public class QuestObject : BaseMapObject
    {
        /// <summary>
        /// Stage numbers start at 1 and are used directly as the sprite suffix, so stage3 selects
        /// frame "_3"; SetNextState relies on the values being consecutive.
        /// </summary>
        public enum State
        {
            stage1      = 1,
            stage2      = 2,
            stage3      = 3,
            stage4      = 4,
            stage5      = 5
        }

        /// <summary>
        /// SetState writes this and then refreshes sprite, sound and children from it; assigning
        /// the field directly skips all of that.
        /// </summary>
        public State state;
        public int treeNum;
        public GameObject bed;
        public tk2dSprite shineSprite;
        /// <summary>
        /// Gates loadComponents and UnselectComponent; when false, the children of Components are
        /// never collected or hidden.
        /// </summary>
        public bool componentsEnabled;
        public GameObject Components;
        public List<GameObject> componentsList;
        public List<string> componentsOpenList = new List<string>();
        /// <summary>
        /// Optional props that AddComponent reveals for the matching resource; each may be left
        /// unassigned.
        /// </summary>
        public GameObject coil;
        public GameObject metalcoil;
        public GameObject barrel;
        public GameObject scrapmetal;
        public GameObject cart;
        /// <summary>
        /// Per-type child objects addressed by fixed index in QuestSpecialOperation, e.g. boer
        /// reaches index 6 and steamboat index 3, so those prefabs need at least 7 and 4 entries.
        /// </summary>
        public List<GameObject> objectList;
        /// <summary>
        /// True only for the listed type/stage pairs. Most types complete at stage3, a few at
        /// stage4 or stage5, radiotower counts at stage2 and stage3, and superweapon at stage3 and
        /// stage4. A type past its listed stage, such as airballoon at stage4, reads as not
        /// completed.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                if (this.ObjectType == ObjectType.Obj_radiotower && state == QuestObject.State.stage2) return true;
                if (this.ObjectType == ObjectType.Obj_airballoon_basket && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_airballoon && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_head_sfinks && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_Holding_device && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_lapa_sfinks && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_radiotower && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_dirfinder && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_meteoshield && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_powerhouse && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_boer && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_harvester && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_steamram && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_superweapon && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_observatory && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_ray_gun && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_ship && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_tower && state == QuestObject.State.stage3) return true;
                if (this.ObjectType == ObjectType.Obj_sfinks && state == QuestObject.State.stage4) return true;
                if (this.ObjectType == ObjectType.Obj_spybaloon && state == QuestObject.State.stage4) return true;
                if (this.ObjectType == ObjectType.Obj_tent && state == QuestObject.State.stage4) return true;
                if (this.ObjectType == ObjectType.Obj_superweapon && state == QuestObject.State.stage4) return true;
                if (this.ObjectType == ObjectType.Obj_steamboat && state == QuestObject.State.stage5) return true;
                return false;
            }
        }

        /// <summary>
        /// Maps each quest type to its sprite prefix; GetSpriteName and GetActString index it
        /// directly, so a type missing here throws KeyNotFoundException there.
        /// </summary>
        private Dictionary<ObjectType, string> StageSprites = new Dictionary<ObjectType, string>();

        /// <summary>
        /// The table is filled with Add, so a second Init on the same instance throws on a
        /// duplicate key; it must be filled before SetState below builds the first sprite name from
        /// it.
        /// </summary>
        public override void Init(ObjectType objType)
        {
            StageSprites.Add(ObjectType.Obj_airballoon_basket, "airballoon_basket_stage_");
            StageSprites.Add(ObjectType.Obj_airballoon, "airballoon_stage_");
            StageSprites.Add(ObjectType.Obj_head_sfinks, "head_sfinks_stage_");
            StageSprites.Add(ObjectType.Obj_Holding_device, "Holding_device_stage_");
            StageSprites.Add(ObjectType.Obj_lapa_sfinks, "lapa_sfinks_stage_");
            StageSprites.Add(ObjectType.Obj_observatory, "observatory_stage_");
            StageSprites.Add(ObjectType.Obj_ray_gun, "ray_gun_stage_");
            StageSprites.Add(ObjectType.Obj_sfinks, "sfinks_stage_");
            StageSprites.Add(ObjectType.Obj_ship, "ship_stage_");
            StageSprites.Add(ObjectType.Obj_tower, "tower_stage_");
            StageSprites.Add(ObjectType.Obj_radiotower, "radiotower_stage_");
            StageSprites.Add(ObjectType.Obj_tent, "tent_stage_");
            StageSprites.Add(ObjectType.Obj_dirfinder, "dirfinder_stage_");
            StageSprites.Add(ObjectType.Obj_meteoshield, "meteoshield_stage_");
            StageSprites.Add(ObjectType.Obj_powerhouse, "powerhouse_stage_");
            StageSprites.Add(ObjectType.Obj_boer, "boer_stage_");
            StageSprites.Add(ObjectType.Obj_harvester, "harvester_stage_");
            StageSprites.Add(ObjectType.Obj_steamram, "steamram_stage_");
            StageSprites.Add(ObjectType.Obj_spybaloon, "spybaloon_stage_");
            StageSprites.Add(ObjectType.Obj_steamboat, "steamboat_stage_");
            StageSprites.Add(ObjectType.Obj_superweapon, "superweapon_stage_");

            // SetState comes after base.Init so the base setup has run before the first stage
            // sprite is applied.
            base.Init(objType);
            SetState(State.stage1);
            // Component children are collected last, after stage1's special operation has already
            // run.
            loadComponents();
        }

        /// <summary>
        /// The sound plays first, then each stage sets the sprite named by type and stage at full
        /// alpha. In stages 1–3 QuestSpecialOperation runs after the stage sprite, so its own
        /// sprite changes come last. In stage5 it runs before the stage sprite is applied, and
        /// stage4 runs it both before and after.
        /// </summary>
        public void SetState(State newState)
        {
            state = newState;
            PlaySound(ObjectType, state);
            if (state == State.stage1)
            {
                spriteObject.SetSprite(objectsAtlas, GetSpriteName(ObjectType, state));
                spriteObject.alpha = 1.0f;
                QuestSpecialOperation();
            }
            else if (state == State.stage2)
            {
                spriteObject.SetSprite(objectsAtlas, GetSpriteName(ObjectType, state));
                spriteObject.alpha = 1.0f;
                QuestSpecialOperation();
            }
            else if (state == State.stage3)
            {
                spriteObject.SetSprite(objectsAtlas, GetSpriteName(ObjectType, state));
                spriteObject.alpha = 1.0f;
                QuestSpecialOperation();
            }
            else if (state == State.stage4)
            {
                QuestSpecialOperation();
                spriteObject.SetSprite(objectsAtlas, GetSpriteName(ObjectType, state));
                spriteObject.alpha = 1.0f;
                QuestSpecialOperation();
            }
            else if (state == State.stage5)
            {
                QuestSpecialOperation();
                spriteObject.SetSprite(objectsAtlas, GetSpriteName(ObjectType, state));
                spriteObject.alpha = 1.0f;
            }
            // The collider is rebuilt from whichever sprite ended up set, so hit-testing follows
            // the new shape; this also runs when no branch matched.
            spriteObject.ForceCreateCollider();
        }
        /// <summary>
        /// Adds one to the enum value, e.g. stage2 becomes stage3. From stage5 the result is 6,
        /// which matches no branch in SetState or PlaySound, so the state changes but only the
        /// collider is rebuilt.
        /// </summary>
        public void SetNextState()
        {
            SetState(state + 1);
        }
        /// <summary>
        /// Example: Obj_tower at stage3 gives "tower_stage_3".
        /// </summary>
        private string GetSpriteName(ObjectType objType,State state)
        {
            return StageSprites[objType] + ((int)state).ToString();
        }
        /// <summary>
        /// Strips "stage_" from the prefix and appends the stage number, e.g. Obj_radiotower at
        /// stage2 gives "radiotower_2".
        /// </summary>
        public string GetActString()
        {
            return (StageSprites[this.ObjectType].Replace("stage_", "") + ((int)state).ToString());
        }

        /// <summary>
        /// Plays a one-shot clip only on specific stage entries per type; dirfinder, powerhouse and
        /// any stage not named stay silent. Sfinks uses its st_3 clip on reaching stage4.
        /// </summary>
        private void PlaySound(ObjectType objType, State state)
        {
            
            switch (objType)
            {
                case ObjectType.Obj_airballoon_basket:
                    if (state == State.stage3) AudioManager.I.PlaySound(AudioClipId.quest_airballoon_basket_st_3);
                    break;
                case ObjectType.Obj_airballoon:
                    if (state == State.stage3) AudioManager.I.PlaySound(AudioClipId.quest_airballoon_st_3);
                    break;
                case ObjectType.Obj_head_sfinks:
                    if (state == State.stage2) AudioManager.I.PlaySound(AudioClipId.quest_head_sfinks_st_2);
                    if (state == State.stage3) AudioManager.I.PlaySound(AudioClipId.quest_head_sfinks_st_3);
                    break;
                case ObjectType.Obj_lapa_sfinks:
                    if (state == State.stage2) AudioManager.I.PlaySound(AudioClipId.quest_lapa_sfinks_st_2);
                    if (state == State.stage3) AudioManager.I.PlaySound(AudioClipId.quest_lapa_sfinks_st_3);
                    break;
                case ObjectType.Obj_Holding_device:
                    if (state == State.stage3) AudioManager.I.PlaySound(AudioClipId.quest_holding_device_st_3);
                    break;
                case ObjectType.Obj_observatory:
                    if (state == State.stage3) AudioManager.I.PlaySound(AudioClipId.quest_observatory_st_3);
                    break;
                case ObjectType.Obj_ray_gun:
                    if (state == State.stage3) AudioManager.I.PlaySound(AudioClipId.quest_ray_gun_st_3);
                    break;
                case ObjectType.Obj_sfinks:
                    if (state == State.stage4) AudioManager.I.PlaySound(AudioClipId.quest_sfinks_st_3);
                    break;
                case ObjectType.Obj_ship:
                    if (state == State.stage3) AudioManager.I.PlaySound(AudioClipId.quest_ship_st_3);
                    break;
                case ObjectType.Obj_tower:
                    if (state == State.stage3) AudioManager.I.PlaySound(AudioClipId.quest_tower_st_3);
                    break;
                case ObjectType.Obj_meteoshield:
                    if (state == State.stage3) AudioManager.I.PlaySound(AudioClipId.sound_meteoshield);
                    break;
                case ObjectType.Obj_steamboat:
                    if (state == State.stage5) AudioManager.I.PlaySound(AudioClipId.sound_steamboat);
                    break;
                case ObjectType.Obj_harvester:
                    if (state == State.stage3) AudioManager.I.PlaySound(AudioClipId.sound_engine);
                    break;
                case ObjectType.Obj_superweapon:
                    if (state == State.stage4) AudioManager.I.PlaySound(AudioClipId.sound_superweapon);
                    break;
                case ObjectType.Obj_spybaloon:
                    if (state == State.stage4) AudioManager.I.PlaySound(AudioClipId.sound_probespy);
                    break;
                case ObjectType.Obj_tent:
                    if (state == State.stage4) AudioManager.I.PlaySound(AudioClipId.sound_radio3);
                    break;
                case ObjectType.Obj_boer:
                    if (state == State.stage3) AudioManager.I.PlaySound(AudioClipId.sound_drilling_rig);
                    break;
                case ObjectType.Obj_steamram:
                    // The steam ram starts a timed sequence of kicks instead of a single clip.
                    if (state == State.stage3) StartCoroutine(playRamkick());
                    break;
                case ObjectType.Obj_radiotower:
                    if (state == State.stage2) AudioManager.I.PlaySound(AudioClipId.sound_impuls01);
                    break;
                case ObjectType.Obj_dirfinder:
                    break;
                case ObjectType.Obj_powerhouse:
                    break;
            }
        }
        /// <summary>
        /// Raises shineSprite alpha by 0.5 per second of frame time, so a fade from 0 to 1 takes
        /// about two seconds, then starts ShineDown by name.
        /// </summary>
        private IEnumerator ShineUp()
        {
            for (; ; )
            {
                if (this.shineSprite.alpha < 1)
                {
                    this.shineSprite.alpha += 0.5f * Time.deltaTime;
                    yield return new WaitForEndOfFrame();
                }
                else
                {
                    this.StopCoroutine("ShineUp");
                    this.StartCoroutine("ShineDown");
                }
            }
        }
        /// <summary>
        /// Mirror of ShineUp: lowers alpha at 0.5 per second and starts ShineUp by name once alpha
        /// reaches 0.
        /// </summary>
        private IEnumerator ShineDown()
        {
            for (; ; )
            {
                if (this.shineSprite.alpha > 0)
                {
                    this.shineSprite.alpha -= 0.5f * Time.deltaTime;
                    yield return new WaitForEndOfFrame();
                }
                else
                {
                    this.StopCoroutine("ShineDown");
                    this.StartCoroutine("ShineUp");
                }
            }
        }

        /// <summary>
        /// Appends each direct child of Components, in hierarchy order, to componentsList. The list
        /// is not cleared, so a second call would add the children again, and componentsList must
        /// already exist.
        /// </summary>
        private void loadComponents()
        {
            if (componentsEnabled)
            {
                for (int i = 0; i < Components.transform.childCount; i++)
                {
                    componentsList.Add(Components.transform.GetChild(i).gameObject);
                }
            }
        }
        /// <summary>
        /// Hides the Components container and each collected child; does nothing when
        /// componentsEnabled is false.
        /// </summary>
        private void UnselectComponent()
        {
            if (componentsEnabled)
            {
                Components.SetActive(false);
                for (int i = 0; i < componentsList.Count; i++)
                {
                    componentsList[i].SetActive(false);
                }
            }
        }
    

        /// <summary>
        /// Applies per-type scene changes for the current state: one block per stage, each a switch
        /// on ObjectType, with unlisted types left untouched. It reads state, so SetState must
        /// assign it first. Components and the objectList indices a type's cases use must be
        /// assigned on that prefab, or the access fails.
        /// </summary>
        private void QuestSpecialOperation()
        {
            if (state == State.stage1)
            {
                switch (ObjectType)
                {
                    case ObjectType.Obj_radiotower:
                        objectList[0].SetActive(true);
                        Components.SetActive(true);
                        break;
                }

            }
            if (state == State.stage2)
            {
                switch (ObjectType)
                {
                    case ObjectType.Obj_harvester:
                        Components.SetActive(false);
                        break;
                    case ObjectType.Obj_tent:
                        break;
                    case ObjectType.Obj_dirfinder:
                        break;
                    case ObjectType.Obj_powerhouse:
                        objectList[0].SetActive(true);
                        Components.SetActive(false);
                        break;
                    case ObjectType.Obj_boer:
                        // The boer switches its own tk2dSprite to another frame by name and
                        // reveals four props, indices 0 to 3.
                        this.GetComponent<tk2dSprite>().SetSprite("superpower_stage_1");
                        objectList[0].SetActive(true);
                        objectList[1].SetActive(true);
                        objectList[2].SetActive(true);
                        objectList[3].SetActive(true);
                        Components.SetActive(false);
                        break;
                    case ObjectType.Obj_steamboat:
                        this.GetComponent<tk2dSprite>().SetSprite("steamboat_stage_1");
                        objectList[0].SetActive(true);
                        break;
                    case ObjectType.Obj_steamram:
                        Components.SetActive(false);
                        break;
                    case ObjectType.Obj_superweapon:
                        this.GetComponent<tk2dSprite>().SetSprite("harvester_stage_1");
                        objectList[0].SetActive(true);
                        Components.SetActive(false);
                        break;
                    case ObjectType.Obj_radiotower:
                        Components.SetActive(false);
                        objectList[0].SetActive(true);
                        objectList[1].SetActive(true);
                        // Radiotower at stage2 shows its stage-3 frame and sets the animator's
                        // show flag; its stage3 case below repeats the reveal and the flag.
                        this.GetComponent<tk2dSprite>().SetSprite("radiotower_stage_3");
                        this.GetComponent<Animator>().SetBool("show", true);
                        break;
                    case ObjectType.Obj_meteoshield:
                        Components.SetActive(false);
                        break;
                    case ObjectType.Obj_spybaloon:
                        Components.SetActive(true);
                        break;
                }
            }
            if (state == State.stage3)
            {
                switch (ObjectType)
                {
                    case ObjectType.Obj_harvester:
                        objectList[0].SetActive(true);
                        // The harvester hands display over to its Animator and hides its
                        // MeshRenderer, so the animation is what is seen from here on.
                        this.GetComponent<Animator>().enabled = true;
                        this.GetComponent<MeshRenderer>().enabled = false;
                        break;
                    case ObjectType.Obj_powerhouse:
                        this.GetComponent<tk2dSprite>().SetSprite("powerhouse_stage_2");
                        objectList[0].SetActive(true);
                        objectList[0].GetComponent<tk2dSpriteAnimator>().enabled = true;
                        // Each time this branch runs, 5 electro are credited through AddComponent.
                        AddComponent("res_electro");
                        break;
                    case ObjectType.Obj_dirfinder:
                        this.GetComponent<tk2dSpriteAnimator>().enabled = true;
                        Components.SetActive(false);
                        break;
                    case ObjectType.Obj_meteoshield:
                        objectList[0].SetActive(true);
                        objectList[1].SetActive(true);
                        this.GetComponent<Animator>().enabled = true;
                        break;
                    case ObjectType.Obj_boer:
                        // Boer stage3 enables the animators on props 4 to 6, plus the sprite on
                        // prop 6.
                        objectList[4].transform.GetComponent<tk2dSpriteAnimator>().enabled = true;
                        objectList[5].transform.GetComponent<tk2dSpriteAnimator>().enabled = true;
                        objectList[6].transform.GetComponent<tk2dSpriteAnimator>().enabled = true;
                        objectList[6].transform.GetComponent<tk2dSprite>().enabled = true;
                        this.GetComponent<Animator>().enabled = true;
                        this.GetComponent<MeshRenderer>().enabled = false;
                        break;
                    case ObjectType.Obj_steamboat:
                        // The steamboat swaps one prop for the next per stage, hiding the previous
                        // ones: index 0 at stage2, 1 at stage3, 2 at stage4 and 3 at stage5.
                        objectList[0].SetActive(false);
                        objectList[1].SetActive(true);
                        this.GetComponent<tk2dSprite>().SetSprite("steamboat_stage_1");
                        Components.SetActive(false);
                        break;
                    case ObjectType.Obj_steamram:
                        this.GetComponent<Animator>().enabled = true;
                        objectList[0].SetActive(true);
                        objectList[1].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().enabled = true;
                        objectList[2].SetActive(true);
                        break;
                    case ObjectType.Obj_tent:
                        Components.SetActive(false);
                        break;
                    case ObjectType.Obj_superweapon:
                        this.GetComponent<tk2dSprite>().SetSprite("harvester_stage_1");
                        objectList[0].GetComponent<tk2dSpriteAnimator>().enabled = true;
                        this.GetComponent<Animator>().enabled = true;
                        Components.SetActive(false);
                        break;
                    case ObjectType.Obj_radiotower:
                        objectList[0].SetActive(true);
                        objectList[1].SetActive(true);
                        this.GetComponent<Animator>().SetBool("show", true);
                        break;
                    case ObjectType.Obj_spybaloon:
                        Components.SetActive(true);
                        break;
                }
            }
            if (state == State.stage4)
            {
                switch (ObjectType)
                {
                    case ObjectType.Obj_spybaloon:
                        // The spy balloon hands display over to its Animator, shows prop 1 and
                        // hides both Components and its own MeshRenderer.
                        this.GetComponent<Animator>().enabled = true;
                        objectList[1].SetActive(true);
                        Components.SetActive(false);
                        this.GetComponent<MeshRenderer>().enabled = false;
                        break;
                    case ObjectType.Obj_steamboat:
                        objectList[1].SetActive(false);
                        objectList[2].SetActive(true);
                        this.GetComponent<tk2dSprite>().SetSprite("steamboat_stage_2");
                        break;
                    case ObjectType.Obj_tent:
                        this.GetComponent<tk2dSpriteAnimator>().enabled = true;
                        break;
                    case ObjectType.Obj_superweapon:
                        this.GetComponent<tk2dSprite>().SetSprite("harvester_stage_1");
                        break;

                }
            }
            if (state == State.stage5)
            {
                switch (ObjectType)
                {
                    case ObjectType.Obj_spybaloon:
                        break;
                    case ObjectType.Obj_steamboat:
                        objectList[0].SetActive(false);
                        objectList[1].SetActive(false);
                        objectList[2].SetActive(false);
                        objectList[3].SetActive(true);
                        this.GetComponent<Animator>().enabled = true;
                        this.GetComponent<MeshRenderer>().enabled = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Reveals the prop for the named resource if it is assigned and credits 5 of that resource
        /// to the player; "res_electro" has no prop. An unknown name matches no case, and an empty
        /// ResourcesAmount is still passed to AddResources.
        /// </summary>
        public void AddComponent(string component)
        {
            ResourcesAmount resourcesAmount = new ResourcesAmount();
            switch (component)
            {
                case "res_coil":
                    if (coil != null) coil.SetActive(true);
                    resourcesAmount.coil = 5;
                    break;
                case "res_metalcoil":
                    if (metalcoil != null) metalcoil.SetActive(true);
                    resourcesAmount.metalcoil = 5;
                    break;
                case "res_barrel":
                    if (barrel != null) barrel.SetActive(true);
                    resourcesAmount.barrel = 5;
                    break;
                case "res_cart":
                    if (cart != null) cart.SetActive(true);
                    resourcesAmount.cart = 5;
                    break;
                case "res_scrapmetal":
                    if (scrapmetal != null) scrapmetal.SetActive(true);
                    resourcesAmount.scrapmetal = 5;
                    break;
                case "res_electro":
                    resourcesAmount.electro = 5;
                    break;
            }
            Player.I.AddResources(resourcesAmount, null);
        }

        /// <summary>
        /// Plays four ram-kick sounds at 0.25, 1.55, 3.55 and 4.85 seconds after the start, since
        /// each wait adds to the previous one (0.25+1.3+2+1.3). WaitForSeconds uses scaled time, so
        /// lowering the time scale delays them.
        /// </summary>
        private IEnumerator playRamkick() {
            yield return new WaitForSeconds(0.25f);
            AudioManager.I.PlaySound(AudioClipId.sound_ramkick1);
            yield return new WaitForSeconds(1.3f);
            AudioManager.I.PlaySound(AudioClipId.sound_ramkick1);
            yield return new WaitForSeconds(2f);
            AudioManager.I.PlaySound(AudioClipId.sound_ramkick1);
            yield return new WaitForSeconds(1.3f);
            AudioManager.I.PlaySound(AudioClipId.sound_ramkick1);
        }

        /// <summary>
        /// Plays a single kick for the steam ram, outside the stage sequence; other types play
        /// nothing.
        /// </summary>
        public void PlaySoundQuestObject() {
            if (ObjectType == ObjectType.Obj_steamram) AudioManager.I.PlaySound(AudioClipId.sound_ramkick1);
        }
    }
}
