// Stand-in for the task helpers of Unity-Parse-Helpers: a task's result is handed over on the frame thread in the
// next frame, where Unity objects may be used.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

public static class TaskHelpers
{
    static readonly List<Func<bool>> waiting = new List<Func<bool>>();
    static GameObject dispatcher;

    public static Task<T> OnMainThread<T>(this Task<T> task)
    {
        if (dispatcher == null) (dispatcher = new GameObject("MainThreadDispatcher")).AddComponent<Dispatcher>();
        var source = new TaskCompletionSource<T>();
        waiting.Add(() => task.IsCompleted && (task.IsFaulted ? source.TrySetException(task.Exception.InnerExceptions) : source.TrySetResult(task.Result)));
        return source.Task;
    }

    // Runs the action on the thread that completes the task: with OnMainThread, the frame thread.
    public static Task Then<T>(this Task<T> task, Action<Task<T>> action) => task.ContinueWith(action, TaskContinuationOptions.ExecuteSynchronously);

    class Dispatcher : MonoBehaviour
    {
        void Update()
        {
            foreach (Func<bool> handOver in waiting.ToList().Where(h => h())) waiting.Remove(handOver);
        }
    }
}
