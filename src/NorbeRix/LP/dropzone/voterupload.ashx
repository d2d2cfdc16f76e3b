<%@ WebHandler Language="C#" CodeBehind="voterupload.ashx.cs" Class="NorbeRix.LP.dropzone.voterupload" %>
