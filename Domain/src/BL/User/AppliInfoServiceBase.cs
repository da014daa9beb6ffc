/*
 * Base for app-info services: subclasses supply the version, and the settable active flag starts
 * as true.
 */
using System;

namespace Domain.BL.User
{
    public abstract class AppliInfoServiceBase : IAppliInfoService
    {
        public abstract Version Version { get; }

        public bool IsActive { get; set; } = true;

    }
}
