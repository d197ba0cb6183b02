using System.Runtime.InteropServices;

// Fixed for good: InteropUtilities.GetAssemblyGuidEx reads it as the encryption secret, so stored
// passwords and licence keys depend on it.
[assembly: Guid("6a0073d9-894f-4c6b-b9f7-87e8a9558382")]
