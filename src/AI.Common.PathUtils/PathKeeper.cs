/*
 * Well-known folders of the running program.
 */
using System;

namespace AI.Common.PathUtils
{
    public static class PathKeeper
    {
        public static SystemPath CurrentExecutionDirectory => new SystemPath(AppContext.BaseDirectory);
    }
}
