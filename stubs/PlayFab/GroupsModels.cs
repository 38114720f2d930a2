// Stand-in for the PlayFab Unity SDK (PlayFab.GroupsModels): the request and response types of the
// groups call ListMembership. Plain data, as in the SDK.
using System.Collections.Generic;

namespace PlayFab.GroupsModels
{
    public class EntityKey
    {
        public string Id;
        public string Type;
    }

    public class ListMembershipRequest
    {
        /// <summary>null: the logged-in player's entity.</summary>
        public EntityKey Entity;
    }

    public class GroupWithRoles
    {
        public EntityKey Group;
        public string GroupName;
    }

    public class ListMembershipResponse
    {
        public List<GroupWithRoles> Groups;
    }
}
