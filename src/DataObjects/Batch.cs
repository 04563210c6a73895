using System;

namespace Mantra.DataObjects
{
    /// <summary>
    /// What Serialize stores in Lic.dat; it has no members of its own.
    /// </summary>
    [Serializable]
    public class Batch
    {
    }
}
