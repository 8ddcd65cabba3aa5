/*
 * Shows the level's open tasks as a wrapped line of labels with the amounts still needed, and
 * plays a completion effect for each task as it is done. Start sets up per-row state, subscribes
 * UpdateTasks to TaskManager's change event and runs a timed refresh sequence. UpdateTasks
 * rewrites every row and lays it out after the row before it. When a task reaches zero it starts
 * IE_AnimTaskEnd, which sweeps a particle effect across the label, marks the row finished and,
 * once no animation is running, calls UpdateTasks again to close the gap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class TasksPanel : MonoBehaviour
    {
        public tk2dSpriteCollectionData taskIconsAtlas;

        public tk2dTextMesh[] tasks;
        public tk2dBaseSprite[] tasksIcons;
        public ParticleSystem[] tasksEndEffect;
        GameObject[] tasksParent;
        /// <summary>
        /// isTaskAnimate is true while a row's completion effect runs; isTaskFinished is set when
        /// it ends and hides the row from then on.
        /// </summary>
        bool[] isTaskAnimate;
        bool[] isTaskFinished;

        /// <summary>
        /// Layout constants in the parent's local space: first label position, gap between labels,
        /// line step downward, and the right edge that forces a wrap.
        /// </summary>
        Vector3 startTaskPos = new Vector3(-720, 90);
        Vector3 currTaskPos = Vector3.zero;
        float offCol = 80;
        float offRow = -45;
        float maxPosX = 800;
        Bounds textBoundsPrev;
        Bounds textBoundsCurr;
        int taskTotalAmount;

        int i;
        void Start()
        {
            TaskManager.Instance.event_taskChanged += UpdateTasks;
            tasksParent = new GameObject[tasks.Length];
            isTaskFinished = new bool[tasks.Length];
            isTaskAnimate = new bool[tasks.Length];
            for (i=0;i<tasks.Length;i++)
            {
                tasksParent[i] = tasks[i].transform.parent.gameObject;
                isTaskFinished[i] = false;
                isTaskAnimate[i] = false;
            }
            StartCoroutine(IE_RefreshTasksAtStart());
        }

        void UpdateTasks()
        {
            for (i = 0; i < TaskManager.Instance.taskType.Length; i++)
            {
                // Finished tasks and NONE slots are hidden instead of shown.
                if (!isTaskFinished[i] && TaskManager.Instance.taskType[i] != (int)TaskType.NONE)
                {
                    // The remaining count never drops below zero: amount 5 with 7 collected gives
                    // 0, which counts as complete.
                    taskTotalAmount = Mathf.Max(0, TaskManager.Instance.taskAmount[i] - TaskManager.Instance.taskHaveAmount[i]);
                    if (taskTotalAmount > 0)
                    {
                        tasks[i].text = "^c620F" + LocalizationManager.GetLocalizedString(GameConsts.TaskToString(TaskManager.Instance.taskType[i]))
                            + "^c00DF (" + taskTotalAmount.ToString() + ")";
                    }
                    else if (!isTaskAnimate[i])
                    {
                        // Runs once per task, since isTaskAnimate blocks it until the effect ends
                        // and isTaskFinished hides the row afterwards.
                        tasksIcons[i].SetSprite(taskIconsAtlas, "task_solved");
                        tasks[i].text = "^c440F" + LocalizationManager.GetLocalizedString(GameConsts.TaskToString(TaskManager.Instance.taskType[i]))
                            + " (" + taskTotalAmount.ToString() + ")";
                        
                        // Zeroing the required amount in TaskManager keeps the remaining count at
                        // zero whatever is collected later.
                        TaskManager.I.taskAmount[i] = 0;

                        isTaskAnimate[i] = true;
                        StartCoroutine(IE_AnimTaskEnd(i));
                        AudioManager.I.PlaySound(AudioClipId.sound_task_completed);
                    }
                    // During the effect a completed row keeps its text and is still committed and
                    // placed.
                    tasks[i].Commit();
                    UpdateTaskPosition(i);
                }
                else
                {
                    tasksParent[i].SetActive(false);
                    // A hidden row is still placed, with no width and no gap, so the next
                    // visible row follows the last visible one.
                    UpdateTaskPosition(i);
                }
            }
        }
        
        void UpdateTaskPosition(int index)
        {
            // Row 0 anchors the layout; every other row is placed relative to the row before it,
            // so rows must be updated in ascending order.
            if(index == 0)
            {
                tasksParent[index].transform.localPosition = startTaskPos;
                return;
            }

            textBoundsPrev = tasks[index - 1].GetEstimatedMeshBoundsForString(tasks[index - 1].text);
            textBoundsCurr = tasks[index].GetEstimatedMeshBoundsForString(tasks[index].text);
            currTaskPos = tasksParent[index-1].transform.localPosition;
            currTaskPos.x += textBoundsPrev.size.x;
            if(tasksParent[index - 1].activeSelf)
                currTaskPos.x += offCol;

            // Example: a previous label at -720 that is 300 wide puts this one at -340. If this
            // one is 1200 wide, -340 + 1200 exceeds 800, so it wraps to x -720, 45 units lower
            // than the previous row.
            if(currTaskPos.x + textBoundsCurr.size.x > maxPosX)
            {
                currTaskPos.x = startTaskPos.x;
                currTaskPos.y += offRow; 
            }
            tasksParent[index].transform.localPosition = currTaskPos;
        }

        IEnumerator IE_AnimTaskEnd(int index)
        {
            // The effect runs from the label's left position to its right end, found from the
            // estimated text width.
            Bounds textBounds = tasks[index].GetEstimatedMeshBoundsForString(tasks[index].text);
            Vector3 startEffectPos = tasks[index].transform.localPosition;
            Vector3 endEffectPos = startEffectPos;
            endEffectPos.x += textBounds.size.x;

            Vector3 effectPos = startEffectPos;
            effectPos.z = tasksEndEffect[index].transform.localPosition.z;
            float moveEffectSpeed = 300;
            float dir = 1;
            tasksEndEffect[index].gameObject.SetActive(true);
            tasksEndEffect[index].Play();
            // The effect moves right at 300 units per second of GUI time, turns at the right end,
            // and is stopped on returning to the start; the loop keeps waiting until the particle
            // system has stopped playing.
            while(tasksEndEffect[index].isPlaying)
            {
                effectPos.x += dir * moveEffectSpeed * AppTimer.Instance.guiDTime;
                if(dir > 0 && effectPos.x > endEffectPos.x)
                {
                    effectPos.x = endEffectPos.x;
                    dir *= -1;
                }
                else if(dir < 0 && effectPos.x < startEffectPos.x)
                {
                    effectPos.x = startEffectPos.x;
                    dir *= -1;
                    tasksEndEffect[index].Stop();
                }
                tasksEndEffect[index].transform.localPosition = effectPos;
                yield return 0;
            }
            isTaskFinished[index] = true;
            isTaskAnimate[index] = false;
            tasks[index].text = "";
            tasks[index].Commit();
            bool allAnimFinished = true;
            foreach(bool b in isTaskAnimate)
            {
                if (b)
                {
                    allAnimFinished = false;
                    break;
                }
            }
            // Only the last running effect triggers a relayout, so rows finishing together are
            // closed up once.
            if (allAnimFinished)
                UpdateTasks();
        }
       
        IEnumerator IE_RefreshTasksAtStart()
        {
            // Re-runs UpdateTasks ten times, at 0.1, 1.1, 1.2, 2.2, 4.2, 4.3, 7.3, 10.3, 13.3 and
            // 16.3 seconds after Start, then ends after a further 3 seconds.
            yield return new WaitForSeconds(0.1f);
            UpdateTasks();
            yield return new WaitForSeconds(1f);
            UpdateTasks();
            yield return new WaitForSeconds(0.1f);
            UpdateTasks();
            yield return new WaitForSeconds(1f);
            UpdateTasks();
            yield return new WaitForSeconds(2f);
            UpdateTasks();
            yield return new WaitForSeconds(0.1f);
            UpdateTasks();
            yield return new WaitForSeconds(3f);
            UpdateTasks();
            yield return new WaitForSeconds(3f);
            UpdateTasks();
            yield return new WaitForSeconds(3f);
            UpdateTasks();
            yield return new WaitForSeconds(3f);
            UpdateTasks();
            yield return new WaitForSeconds(3f);
        }
    }
}
