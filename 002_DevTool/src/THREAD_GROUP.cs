// this enum is used in many project, so don't confuse "MAX" value by adding any math in the enum def
public enum THREAD_GROUP 
{
   THREAD_GROUP_A,
   THREAD_GROUP_B,
   THREAD_GROUP_C,
   THREAD_GROUP_D,
   THREAD_GROUP_E,
   THREAD_GROUP_F,
   THREAD_GROUP_G,
   THREAD_GROUP_H,

   /// <summary>
   /// Equals the count of real groups (8), so it can size arrays; keep it after the last real
   /// group.
   /// </summary>
   NUM_THREAD_GROUPS,

   /// <summary>
   /// Aliases share values with real members, so they never add to the count.
   /// </summary>
   MIN_VALID_THREAD_GROUP = THREAD_GROUP_A,
   MAX_VALID_THREAD_GROUP = THREAD_GROUP_H
}
