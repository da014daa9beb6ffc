/*
 * Runs delegates so that any exception they throw goes to ErrorHandler.Handle instead of reaching
 * the caller. ExecuteAsync puts a synchronous action inside Execute and runs it on the thread pool
 * through CreateTaskAction. ExecuteTask then starts that task without the caller waiting, so the
 * caller returns before the action finishes.
 */
using System;
using System.Threading.Tasks;
using Domain.BL.Error;

namespace Domain
{
  public static class ActionExecutor
  {
    /// <summary>
    /// Declared async void, so callers cannot await it and the work keeps running after they
    /// return.
    /// </summary>
    public static async void ExecuteTask(Func<Task> action)
    {
      try
      {
        await action();
      }
      catch (Exception e)
      {
        ErrorHandler.Handle(e);
      }
    }

    public static async Task ExecuteTaskAsync(Func<Task> action)
    {
      try
      {
        await action();
      }
      catch (Exception e)
      {
        ErrorHandler.Handle(e);
      }
    }

    public static void ExecuteAsync(Action action)
    {
      ExecuteTask(CreateTaskAction(action));
    }

    public static Func<Task> CreateTaskAction(Action action)
    {
      return () => Task.Run(() => Execute(action));
    }

    public static void Execute(Action action)
    {
      try
      {
        action();
      }
      catch (Exception e)
      {
        ErrorHandler.Handle(e);
      }
    }
  }
}
