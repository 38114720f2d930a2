// Stand-in for the PlayFab Unity SDK (PlayFab.PlayFabGroupsAPI): a plain stand-in for the groups
// (clans) of the in-memory title (Title.cs): ListMembership and CreateGroup, answered on a later
// frame like the client calls.
using System;
using System.Collections.Generic;
using PlayFab.GroupsModels;

namespace PlayFab
{
    public static class PlayFabGroupsAPI
    {
        /// <summary>The groups the entity (null: the logged-in player) is a member of.</summary>
        public static void ListMembership(ListMembershipRequest request, Action<ListMembershipResponse> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Title.Call("/Group/ListMembership", true, () =>
            {
                string entityId = MemberEntityId(request.Entity);
                var list = new List<GroupWithRoles>();
                foreach (Title.Group group in Title.Groups)
                    if (group.MemberEntityIds.Contains(entityId))
                        list.Add(new GroupWithRoles
                        {
                            Group = new EntityKey { Id = group.Id, Type = Title.GroupEntityType },
                            GroupName = group.Name
                        });
                return new ListMembershipResponse { Groups = list };
            }, resultCallback, errorCallback);
        }

        /// <summary>Creates a group with the entity (null: the logged-in player) as its first member.</summary>
        public static void CreateGroup(CreateGroupRequest request, Action<CreateGroupResponse> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Title.Call("/Group/CreateGroup", true, () =>
            {
                if (string.IsNullOrWhiteSpace(request.GroupName))
                    throw new TitleError(PlayFabErrorCode.InvalidParams, 400, "Invalid input parameters: GroupName is required");
                string creator = MemberEntityId(request.Entity);
                var group = new Title.Group { Id = Title.NewId(), Name = request.GroupName };
                group.MemberEntityIds.Add(creator);
                Title.Groups.Add(group);
                return new CreateGroupResponse
                {
                    Group = new EntityKey { Id = group.Id, Type = Title.GroupEntityType },
                    GroupName = group.Name
                };
            }, resultCallback, errorCallback);
        }

        static string MemberEntityId(EntityKey entity)
        {
            if (entity == null) return Title.Session.EntityId;
            if (entity.Type != Title.PlayerEntityType)
                throw new TitleError(PlayFabErrorCode.InvalidParams, 400, "Invalid input parameters: entity type " + entity.Type);
            return Title.FindByEntity(entity.Id).EntityId;
        }
    }
}
