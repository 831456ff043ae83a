<%@ Application Inherits="Privetra.Global" Language="C#" %>
