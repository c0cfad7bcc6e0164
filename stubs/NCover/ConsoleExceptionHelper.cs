// Stand-in for NCover's NCover.Framework.Utilities.ConsoleExceptionHelper.
using System;

namespace NCover.Framework.Utilities
{
    /// <summary>
    /// Writes an exception and its inner exceptions to the console.
    /// </summary>
    public static class ConsoleExceptionHelper
    {
        public static void RenderException(Exception ex)
        {
            Console.WriteLine("An error occurred:");
            for (Exception current = ex; current != null; current = current.InnerException)
                Console.WriteLine("  {0}: {1}", current.GetType().FullName, current.Message);
        }
    }
}
