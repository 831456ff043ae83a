<%@ Control Language="C#" AutoEventWireup="true" Inherits="Privetra.List" %>
