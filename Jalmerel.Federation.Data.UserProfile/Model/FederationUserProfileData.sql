-- The table of the Sql profile provider (FederationUserProfileData.ssdl); start.sh runs this file.
CREATE TABLE IF NOT EXISTS federation_user_profile_data (
    external_pid   text PRIMARY KEY,
    federation_pid uuid,
    created        timestamp
);
